using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The lobby: keeps the open popups, starts a run and refreshes the money viewers.
/// </summary>
public class UIManager : MonoBehaviour {
	
	public GameObject pnlLobby;
	public GameObject pnlPlay;
	public List<UIMoneyViewer> moneyViewers = new List<UIMoneyViewer>();
	public UIPopupChangePet popupChangePet;
	
	private List<UIPopupBase> openPopups = new List<UIPopupBase>();
	
	private static UIManager instance = null;
	public static UIManager GetInstance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	public void AddOpenPopup(UIPopupBase popup) {
		if(!openPopups.Contains(popup)) {
			openPopups.Add(popup);
		}
	}
	
	public void CloseAllPopups() {
		List<UIPopupBase> popups = new List<UIPopupBase>(openPopups);
		openPopups.Clear();
		foreach(UIPopupBase popup in popups) {
			popup.Close();
		}
	}
	
	/// <summary>
	/// The run itself is played by the play panel.
	/// </summary>
	public void StartGame() {
		CloseAllPopups();
		pnlLobby.SetActive(false);
		pnlPlay.SetActive(true);
	}
	
	public void NextStartGame() {
		StartGame();
	}
	
	public void RefreshMyMoneyAndGold() {
		foreach(UIMoneyViewer viewer in moneyViewers) {
			viewer.RefreshValues();
		}
	}
	
	public void RefreshMainMenu() {
		RefreshMyMoneyAndGold();
	}
	
	public void RefreshAllInformations(bool isRefreshAll) {
		RefreshMainMenu();
	}
	
	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string GetCommaScore(int score) {
		return score.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
