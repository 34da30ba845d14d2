// Stand-in for the analytics SDK (TalkingData's TDGAItem): prints each event it is handed.
using UnityEngine;

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
		Debug.Log("[analytics] purchase " + item + " x" + itemNumber + " for " + priceInVirtualCurrency);
	}
}
