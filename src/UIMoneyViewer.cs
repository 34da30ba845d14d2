using UnityEngine;

/// <summary>
/// Shows the player's coins, or gems when isGold is set.
/// </summary>
public class UIMoneyViewer : MonoBehaviour {
	
	public UILabel lblValue;
	public bool isGold;
	
	public void RefreshValues() {
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		lblValue.text = UIManager.GetCommaScore(isGold ? playerInfo.gold : playerInfo.money);
	}
}
