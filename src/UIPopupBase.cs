using UnityEngine;

/// <summary>
/// Base of the lobby popups. Open registers the popup with UIManager, which closes it through Close.
/// </summary>
public class UIPopupBase : MonoBehaviour {
	
	public event System.Action OnCloseEvent;
	
	public void Open() {
		UIManager.GetInstance().AddOpenPopup(this);
	}
	
	public virtual void CloseEvent() {
		this.gameObject.SetActive(false);
	}
	
	public void Close() {
		if(OnCloseEvent != null) {
			OnCloseEvent();
		}
		CloseEvent();
	}
}
