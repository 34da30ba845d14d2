/*
 * Drives one shared message box. OpenPopup fills in the title and content, keeps the OK callback,
 * and shows Cancel only for type "ok_cancel". OK runs the callback and then hides the box; Cancel
 * only hides it. For gems, sendBuyNotEnoughGold keeps the needed count and sends it to Android,
 * and sendBuyMoney later sends the purchase message with that same count.
 */
using UnityEngine;

/// <summary>
/// The system's message box with OK and Cancel; also hands gem purchases to the Android side.
/// </summary>
public class UISystemPopup : MonoBehaviour {
	
	public delegate void OnOKDelegate();
	
	public UILabel lblTitle;
	public UILabel lblContent;
	public UIButton btnOK;
	public UIButton btnCancel;
	public GameObject pnlMoneyShop;
	
	private OnOKDelegate onOK;
	private int needGold;
	
	private static UISystemPopup instance = null;
	public static UISystemPopup GetInstance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	public static void OpenPopup(string title, string content, string type, OnOKDelegate onOK_p, bool isLock, int popupId, float delay, int option) {
		UISystemPopup popup = GetInstance();
		popup.gameObject.SetActive(true);
		popup.lblTitle.text = title;
		popup.lblContent.text = content;
		popup.onOK = onOK_p;
		popup.btnCancel.gameObject.SetActive(type == "ok_cancel");
		
		// Removing each handler before adding it keeps one handler per button, so reopening the
		// box can't make a single click run the callback twice.
		UIEventListener.Get(popup.btnOK.gameObject).onClick -= popup.OnClickOK;
		UIEventListener.Get(popup.btnOK.gameObject).onClick += popup.OnClickOK;
		
		UIEventListener.Get(popup.btnCancel.gameObject).onClick -= popup.OnClickCancel;
		UIEventListener.Get(popup.btnCancel.gameObject).onClick += popup.OnClickCancel;
	}
	
	private void OnClickOK(GameObject go) {
		if(onOK != null) {
			onOK();
		}
		gameObject.SetActive(false);
	}
	
	private void OnClickCancel(GameObject go) {
		gameObject.SetActive(false);
	}
	
	public void OnGoMoneyShop() {
		pnlMoneyShop.SetActive(true);
	}
	
	public void sendBuyNotEnoughGold(int gold) {
		needGold = gold;
		AndroidManager.Instance.sendToAndroid(AndroidManager.PURCHASE_NOT_ENOUGH_GOLD + needGold);
	}
	
	/// <summary>
	/// The gems come only when the Android side reports the purchase paid.
	/// </summary>
	public void sendBuyMoney() {
		// After sendBuyNotEnoughGold(50), this message also ends in 50; before any such call,
		// needGold is 0.
		AndroidManager.Instance.sendToAndroid(AndroidManager.PURCHASE_GOLD + needGold);
	}
}
