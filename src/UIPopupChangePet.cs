using UnityEngine;

/// <summary>
/// The pet popup: its money viewers and the detail of newly got pets.
/// </summary>
public class UIPopupChangePet : MonoBehaviour {
	
	public bool isBestPetSummon;
	
	public UIMoneyViewer viewerMoney;
	public UIMoneyViewer viewerGold;
	
	public GameObject popupPetDetail;
	public UILabel lblPetDetail;
	
	public void RefreshMyMoneyAndGold() {
		viewerMoney.RefreshValues();
		viewerGold.RefreshValues();
	}
	
	public void OpenDetail(string[] petIds, bool isNew) {
		popupPetDetail.SetActive(true);
		lblPetDetail.text = string.Join(",", petIds);
	}
}
