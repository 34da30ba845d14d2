using UnityEngine;

/// <summary>
/// Asks for a new nickname; OK saves it and shows it in the ranking.
/// </summary>
public class UIInputNick : MonoBehaviour {
	
	public UIInput input;
	public UIButton btnOK;
	public WorldRankingPanel worldRankingPanel;
	
	public void Open() {
		gameObject.SetActive(true);
		input.text = PlayerPrefs.GetString("UsingPlayerNick");
		
		UIEventListener.Get(btnOK.gameObject).onClick -= OnClickOK;
		UIEventListener.Get(btnOK.gameObject).onClick += OnClickOK;
	}
	
	private void OnClickOK(GameObject go) {
		PlayerPrefs.SetString("UsingPlayerNick", input.text);
		worldRankingPanel.SetOneselfName();
		gameObject.SetActive(false);
	}
}
