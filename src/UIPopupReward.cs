using UnityEngine;

/// <summary>
/// The prize of an event: an order number and prize text, or an amount of coins, gems or items.
/// </summary>
public class UIPopupReward : UIPopupCredit {
	
	public UILabel NumberID;
	public UILabel RewardText;
	public UILabel RewardNumber;
	
	public GameObject MoneyOBJ;
	public GameObject GoldOBJ;
	public GameObject PropOBJ;
}
