/*
 * Shows the reward for a newly unlocked map and adds its money bonus. Open reads the map from
 * "isUnlockedMap" into PlayerInfo.NextUnlock_ID and plays a sound after 0.5 s. The next button
 * then stores that ID as "mapSelect" and starts the game. RewardOpen shows the same kind of reward
 * for the map after the selected one, with no sound.
 */
using UnityEngine;

public class UIPopup_unlock_next : MonoBehaviour
{
	public UIButton NextButton;
	public UILabel Next_Prompt;
	public UILabel Next_Money;
	public UISprite MapID;

	public string[] prompt;
	public string[] Money;
	public AudioSource audioSource;
	
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(NextButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickNextButton);
		UIEventListener.Get(NextButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickNextButton);
	}
	
	public void OnClickNextButton(GameObject go)
	{
		// The selection has to be stored before NextStartGame runs, so that the new game starts on
		// the unlocked map.
		PlayerPrefs.SetInt("mapSelect", PlayerInfo.GetInstance().NextUnlock_ID);
		UIManager.GetInstance().NextStartGame();
		Close();
	}
	public void Open()
	{
		gameObject.SetActive(true);
		Invoke("PopupUnlockNextSound", 0.5f);
		// OnClickNextButton reads this ID later, so Open must run before the next button is used.
		PlayerInfo.GetInstance().NextUnlock_ID = PlayerPrefs.GetInt("isUnlockedMap");
		MapID.spriteName = "map_" + PlayerInfo.GetInstance().NextUnlock_ID;
		// The arrays start at map 2, so unlocked map 2 reads entry 0, and map 1 or below gives a
		// negative index.
		Next_Prompt.text = prompt[PlayerInfo.GetInstance().NextUnlock_ID - 2];
		Next_Money.text =  "+" + Money[PlayerInfo.GetInstance().NextUnlock_ID - 2];
		// The "+" prefix still parses as a positive number, so "+300" credits 300.
		int AddGoldNum = 0;	int.TryParse(Next_Money.text, out AddGoldNum);
		PlayerInfo player = PlayerInfo.GetInstance();
		player.money += AddGoldNum;
		PlayerInfo.GetInstance().SaveLocalDatas();
	}
	void PopupUnlockNextSound()
	{
		// The AudioSource is looked up again on this object, replacing any value set in the
		// inspector, and with none found no sound plays.
		audioSource = gameObject.GetComponent<AudioSource>();
		if(audioSource != null)
        {
            audioSource.loop = false;
			audioSource.Play();
		}
	}

	/// <summary>
	/// Rewards the map after mapSelect. As in Open, the arrays start at map 2, so mapSelect 2 gives
	/// map 3 and entry 1.
	/// </summary>
	public void RewardOpen()
	{
		gameObject.SetActive(true);
		int MapSelect = PlayerPrefs.GetInt("mapSelect") + 1;
		MapID.spriteName = "map_" + MapSelect;
		Next_Prompt.text = prompt[MapSelect - 2];
		Next_Money.text =  "+" + Money[MapSelect - 2];
		int AddGoldNum = 0;	int.TryParse(Next_Money.text, out AddGoldNum);
		PlayerInfo player = PlayerInfo.GetInstance();
		player.money += AddGoldNum;
		PlayerInfo.GetInstance().SaveLocalDatas();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
	void Update()
	{
		
	}
}
