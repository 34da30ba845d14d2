using UnityEngine;

/// <summary>
/// Asks before quitting; the close button cancels.
/// </summary>
public class UIPopupGameExit : UIPopupCredit {
	
	public UIButton btnOK;
	
	public new void Open() {
		base.Open();
		
		UIEventListener.Get(btnOK.gameObject).onClick -= OnClickOK;
		UIEventListener.Get(btnOK.gameObject).onClick += OnClickOK;
	}
	
	private void OnClickOK(GameObject go) {
		Application.Quit();
	}
}
