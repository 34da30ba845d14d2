/*
 * Open counts a game start, sets "isFirstGoGame" to 1 and shows the popup; the close button and
 * Close both start the game through UIManager and then hide the popup.
 */
using UnityEngine;

public class UIPopup_character_vehicle : MonoBehaviour
{
	public UIButton btnColose;
	public string code;
	public string character_vehicle;
	void Start()
	{
		UIEventListener.Get(btnColose.gameObject).onClick -= new UIEventListener.VoidDelegate(OnColose);
		UIEventListener.Get(btnColose.gameObject).onClick += new UIEventListener.VoidDelegate(OnColose);
	}

	public void Open()
	{
		PlayerInfo.GetInstance().AddStarGame();
		PlayerPrefs.SetInt("isFirstGoGame", 1);
		gameObject.SetActive(true);
	}

	public void OnColose(GameObject go)
	{
		UIManager.GetInstance().StartGame();
		gameObject.SetActive(false);
	}
	public void Close()
	{
		UIManager.GetInstance().StartGame();

		gameObject.SetActive(false);
	}
	void Update()
	{
		
	}
}
