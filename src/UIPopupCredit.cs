using UnityEngine;

/// <summary>
/// A popup that only shows its content; the close button hides it.
/// </summary>
public class UIPopupCredit : MonoBehaviour {
	
	public UIButton btnClose;
	
	public void Open() {
		gameObject.SetActive(true);
		
		UIEventListener.Get(btnClose.gameObject).onClick -= OnClickClose;
		UIEventListener.Get(btnClose.gameObject).onClick += OnClickClose;
	}
	
	private void OnClickClose(GameObject go) {
		gameObject.SetActive(false);
	}
}
