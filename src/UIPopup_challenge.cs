/*
 * Opens a reward popup for the map stored in "mapSelect": it shows that map's prompt and bonus,
 * adds the bonus to the player's money, saves, and sets "map_jl_" plus the map number to 1.
 */
using UnityEngine;

public class UIPopup_challenge : MonoBehaviour
{
	public UILabel lbTop;
	public UILabel AddMoney;
	public UIButton OKButton;
	public string[] prompt;
	public string[] Money;

	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(OKButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnOKButton);
		UIEventListener.Get(OKButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnOKButton);
	}

	public void Open()
	{
		gameObject.SetActive(true);
		int MapSelect = PlayerPrefs.GetInt("mapSelect");
		// Map numbers start at 1, so map 1 reads entry 0, and a missing key, which reads as 0,
		// gives index -1.
		lbTop.text = prompt[MapSelect - 1];
		AddMoney.text =  "+" + Money[MapSelect - 1];
		// int.TryParse accepts the leading sign, so "+500" adds 500, while text that is not a
		// number adds 0.
		int AddGoldNum = 0;	int.TryParse(AddMoney.text, out AddGoldNum);
		PlayerInfo player = PlayerInfo.GetInstance();
		player.money += AddGoldNum;
		PlayerInfo.GetInstance().SaveLocalDatas();
		PlayerPrefs.SetInt("map_jl_" + MapSelect, 1);
	}

	void Update()
	{
	}

	void OnOKButton(GameObject go)
	{
		gameObject.SetActive(false);
	}
}
