/*
 * Sends a single string message to the Android activity through Unity's Java bridge, using one
 * lazily created instance. The constants are message prefixes, and UISystemPopup appends a gem
 * count to the two purchase prefixes.
 */
using UnityEngine;

/// <summary>
/// Hands messages to the Android activity.
/// </summary>
public class AndroidManager {
	
	public const string PURCHASE_OPEN_MOREGAME = "open_moregame";
	public const string ANDROID_YIDONG_GD_EXIT = "yidong_gd_exit";
	public const string PURCHASE_NOT_ENOUGH_GOLD = "not_enough_gold_";
	public const string PURCHASE_GOLD = "purchase_gold_";
	
	private static AndroidManager instance = null;
	public static AndroidManager Instance {
		get {
			if(instance == null) {
				instance = new AndroidManager();
			}
			return instance;
		}
	}
	
	public void sendToAndroid(string msg) {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		activity.Call("sendToAndroid", msg);
	}
}
