/*
 * Sends requests to the server address and uid kept in NewEvent. GetEvent runs as a coroutine: it
 * waits for the getevent reply, copies its data fields into NewEvent, compares the version and
 * event number with the ones saved in PlayerPrefs, and then opens the event panel. Logout and
 * dropout requests are started without waiting for their replies.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Talks to the game server: the event, logout and dropout.
/// </summary>
public class NetworkManager : MonoBehaviour {
	
	private static NetworkManager instance = null;
	public static NetworkManager GetInstance() {
		return instance;
	}
	
	void Awake() {
		// GetInstance returns null until this Awake has run.
		instance = this;
	}
	
	public void GoEventButton() {
		StartCoroutine(GetEvent());
	}
	
	private IEnumerator GetEvent() {
		NewEvent newEvent = NewEvent.GetInstance();
		WWW www = new WWW(newEvent.URL + "getevent?uid=" + newEvent.uid);
		yield return www;
		if(www.error != null) {
			Debug.Log(www.error);
			yield break;
		}
		// ano and isreward must parse as integers; otherwise int.Parse throws, which ends the
		// coroutine before the panel opens.
		JsonData data = JsonMapper.ToObject(www.text)["data"];
		newEvent.New_ano = int.Parse(data["ano"].ToString());
		newEvent.isreward = int.Parse(data["isreward"].ToString());
		newEvent.oid = data["oid"].ToString();
		newEvent.TopEventjd = data["top"];
		newEvent.Acdate = data["acdate"].ToString();
		newEvent.ver = data["ver"].ToString();
		newEvent.verTime = data["vertime"].ToString();
		
		UIPopup_EventPanel eventPanel = UIPopup_EventPanel.GetInstance();
		UIPopup_EventPanel.IsVersion = newEvent.ver != PlayerPrefs.GetString("Version");
		UIPopup_EventPanel.IsEvent = newEvent.New_ano != PlayerPrefs.GetInt("Event");
		if(UIPopup_EventPanel.IsEvent) {
			eventPanel.OpenPromptSprite();
		}
		eventPanel.Open();
	}
	
	public void SendLogout() {
		new WWW(NewEvent.GetInstance().URL + "logout?uid=" + NewEvent.GetInstance().uid);
	}
	
	public void SendDropout() {
		new WWW(NewEvent.GetInstance().URL + "dropout?uid=" + NewEvent.GetInstance().uid);
	}
}
