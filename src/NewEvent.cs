using UnityEngine;
using LitJson;

/// <summary>
/// The game server's address, this device's uid, and the current event as the server sent it.
/// </summary>
public class NewEvent {
	
	// A setting: the game server, by default the stand-in on this machine.
	public string URL = "http://127.0.0.1:8090/";
	public string uid = SystemInfo.deviceUniqueIdentifier;
	
	public int New_ano;
	public int isreward;
	public string oid = string.Empty;
	public JsonData TopEventjd;
	public string Acdate = string.Empty;
	public string ver = string.Empty;
	public string verTime = string.Empty;
	
	private static NewEvent instance = null;
	public static NewEvent GetInstance() {
		if(instance == null) {
			instance = new NewEvent();
		}
		return instance;
	}
}
