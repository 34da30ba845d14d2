using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shop's item slot: how many of each item the player holds.
/// </summary>
public class UINewShopItemSlot : MonoBehaviour {
	
	// 0 dash, 1 shield, 2 last sprint, 3 relay
	public List<UILabel> lblItemNumber = new List<UILabel>();
	
	private static UINewShopItemSlot instance = null;
	public static UINewShopItemSlot GetInstance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	public void RefreshItemNumberAndCheckBox(bool isRefresh) {
		for(int i = 0; i < lblItemNumber.Count; i++) {
			lblItemNumber[i].text = PlayerInfo.GetInstance().items[i].ToString();
		}
	}
}
