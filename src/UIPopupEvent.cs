/*
 * Popup that closes the other popups when opened and registers an empty close handler, once per
 * open.
 */
using UnityEngine;
public class UIPopupEvent : UIPopupBase {
	
	public void Open() {
		UIManager.GetInstance().CloseAllPopups();
		
		base.Open();
		this.gameObject.SetActive(true);
		
		this.OnCloseEvent -= CloseEvent;
		this.OnCloseEvent += CloseEvent;
	}
	
	private void CloseEvent() {
	}
	
}
