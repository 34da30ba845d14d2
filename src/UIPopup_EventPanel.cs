/*
 * Runs the event popup as a single shared instance that hides itself on Awake until Open is
 * called. Open fills the version line, the reward claim button and the winners label from NewEvent
 * and from the stored keys "Event" and "event_Complete". The buttons open the event list, the
 * winners list or the reward popup. OnRealreward grants the reward for the current code, then
 * stores the event number so that later calls to Open keep the button hidden.
 */
using UnityEngine;

public class UIPopup_EventPanel : MonoBehaviour
{
	public UIButton CloseButton;				// 버튼 닫기
	public UISprite PromptSprite;				// 프롬트 그림
	public static bool IsEvent = false;
	public static bool IsVersion = false;
	public UILabel Notice_Version_Time;			// 버전
	public UILabel pnlreward_Lb;					// 텍스트
	public UILabel WREvent_list_Version_Time;		// 버전 시간

	public UIButton btnPnlrewardlist;			// 우승자 명단
	public UIButton btnWinnersList;				// 이벤트 목록
	public UIButton btnRealreward;				// 실물 포상 팝업
	public UIPopupWREvent WREvent_list;			// 이벤트 목록
	public UIPopupPnlreward_list Pnlreward_list;	// 우승자 명단
	public UIPopupReward Reward1;					// 실물 포상 팝업
	public UIPopupReward Reward2;					// 실물 포상 팝업
	public UISprite RewardBntImage;				// Btn 그림
	public UILabel RewardText;					// Btn 글냉
	public GameObject Real_reward;				// 실물보상 이벤트
	public bool IsGetTopEventjd = false;

	private static UIPopup_EventPanel EventPanel = null;
	/// <summary>
	/// The first instance to wake becomes the shared one, and later copies still hide themselves
	/// but do not replace it.
	/// </summary>
	public static UIPopup_EventPanel GetInstance()
	{
		return EventPanel;
	}

	void Awake()
	{
		if( EventPanel == null)
		{
			EventPanel = this;
		}
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		// Removing the handler before adding it keeps a single subscription on each button.
		UIEventListener.Get(CloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClose);
		UIEventListener.Get(CloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(OnClose);

		UIEventListener.Get(btnPnlrewardlist.gameObject).onClick -= new UIEventListener.VoidDelegate(OnPnlrewardlist);
		UIEventListener.Get(btnPnlrewardlist.gameObject).onClick += new UIEventListener.VoidDelegate(OnPnlrewardlist);

		UIEventListener.Get(btnWinnersList.gameObject).onClick -= new UIEventListener.VoidDelegate(OnWinnersList);
		UIEventListener.Get(btnWinnersList.gameObject).onClick += new UIEventListener.VoidDelegate(OnWinnersList);

		UIEventListener.Get(btnRealreward.gameObject).onClick -= new UIEventListener.VoidDelegate(OnRealreward);
		UIEventListener.Get(btnRealreward.gameObject).onClick += new UIEventListener.VoidDelegate(OnRealreward);
	}

	public void OnWinnersList(GameObject go)				// 이벤트 목록
	{
		WREvent_list.Open();
		if (IsEvent)
		{
			IsEvent = false;
		}
		// Saves the current event number as the one seen; the winners list and the winners label
		// only respond once this value is above 1.
		PlayerPrefs.SetInt("Event", NewEvent.GetInstance().New_ano);
		ClosePromptSprite();
	}

	public void OnRealreward(GameObject go)					// 실물 포상
	{
		// Every code up to 5, zero and negatives included, opens the physical reward popup; code 1
		// shows the first TopEventjd entry and every other code shows the second.
		if (NewEvent.GetInstance().isreward <= 5)
		{
			Reward1.Open();
			Reward1.NumberID.text = NewEvent.GetInstance().oid;
			if (NewEvent.GetInstance().isreward == 1)
			{
				Reward1.RewardText.text = NewEvent.GetInstance().TopEventjd[0].ToString();
			}
			else
			{
				Reward1.RewardText.text = NewEvent.GetInstance().TopEventjd[1].ToString();
			}
		}
		else if (NewEvent.GetInstance().isreward == 29)
		{
			Reward2.Open();
			Reward2.RewardNumber.text = "+50";
			Reward2.MoneyOBJ.SetActive(false);
			Reward2.GoldOBJ.SetActive(true);
			Reward2.PropOBJ.SetActive(false);

			PlayerInfo player = PlayerInfo.GetInstance();
			player.gold += 50;
			player.SaveLocalDatas();
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}
		else if (NewEvent.GetInstance().isreward == 99)
		{
			Reward2.Open();
			Reward2.RewardNumber.text = "+10000";
			Reward2.MoneyOBJ.SetActive(true);
			Reward2.GoldOBJ.SetActive(false);
			Reward2.PropOBJ.SetActive(false);

			PlayerInfo player = PlayerInfo.GetInstance();
			player.money += 10000;
			player.SaveLocalDatas();
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}
		else if (NewEvent.GetInstance().isreward == 100)
		{
			Reward2.Open();
			Reward2.RewardNumber.text = "+2";
			Reward2.MoneyOBJ.SetActive(false);
			Reward2.GoldOBJ.SetActive(false);
			Reward2.PropOBJ.SetActive(true);

			PlayerInfo player = PlayerInfo.GetInstance();
			player.SaveLocalDatas();
			player.reserveluckyPotion = "DoubleScore";
			player.BuyLockyPotionItemRhino(2 , false);
			PlayerInfo.GetInstance().BuyItem(0, 2 , 0, 0);
			PlayerInfo.GetInstance().BuyItem(1, 2 , 0, 0);
			PlayerInfo.GetInstance().BuyItem(3, 2 , 0, 0);
			UIManager.GetInstance().RefreshMyMoneyAndGold();
			UINewShopItemSlot.GetInstance().RefreshItemNumberAndCheckBox(true);
		}

		// For any code, including ones with no branch, this hides the claim button and records
		// this event's reward as claimed.
		Real_reward.SetActive(false);
		PlayerPrefs.SetInt("event_Complete", NewEvent.GetInstance().New_ano);
	}

	public void OnPnlrewardlist(GameObject go)				// 우승자 명단
	{
		// With no stored value GetInt returns 0, so the winners list stays shut until
		// OnWinnersList has saved an event number above 1.
		if (PlayerPrefs.GetInt("Event") > 1)
		{
			Pnlreward_list.Open();
		}
	}

	public void OpenPromptSprite()
	{
		PromptSprite.gameObject.SetActive(true);
	}
	public void ClosePromptSprite()
	{
		PromptSprite.gameObject.SetActive(false);
	}

	public void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
	public void Open()
	{
		gameObject.SetActive(true);
		WREvent_list_Version_Time.text = NewEvent.GetInstance().Acdate;
		
		// IsVersion is set outside this class; when it is true the current version is saved once,
		// and the flag is then cleared so later opens do not save it again.
		if(IsVersion)
		{
			PlayerPrefs.SetString("Version", NewEvent.GetInstance().ver);
		}
		IsVersion = false;
		// Joins each element of ver with dots behind a "V", so elements 1, 2 and 3 give "V1.2.3",
		// and an empty ver gives just "V".
		string Versionnumber = "V";
		for(int i = 0; i < NewEvent.GetInstance().ver.Length; i ++)
		{
			if(i == NewEvent.GetInstance().ver.Length - 1)
			{
				Versionnumber += NewEvent.GetInstance().ver[i];
			}
			else
			{
				Versionnumber += NewEvent.GetInstance().ver[i] + ".";
			}
		}
		Notice_Version_Time.text = NewEvent.GetInstance().verTime + "  " + Versionnumber;

		// Until this event's reward is claimed, the button shows for codes 1 to 5 (physical) and
		// 6 to 100 (virtual). Zero, negative or above 100 hides it.
		if(PlayerPrefs.GetInt("event_Complete") == NewEvent.GetInstance().New_ano)
		{
			Real_reward.SetActive(false);
		}
		else if(NewEvent.GetInstance().isreward <= 5 && NewEvent.GetInstance().isreward > 0)
		{
			Real_reward.SetActive(true);
			RewardBntImage.spriteName = "hongdongjiangli1";
			RewardText.text = "实物奖励";
		}
		else if (NewEvent.GetInstance().isreward > 5 && NewEvent.GetInstance().isreward <= 100)
		{
			Real_reward.SetActive(true);
			RewardBntImage.spriteName = "huodongjiangli2";
			RewardText.text = "虚拟物品奖励";
		}
		else
		{
			Real_reward.SetActive(false);
		}

		// The same stored "Event" value that gates the winners list picks the label text here.
		if(PlayerPrefs.GetInt("Event") <= 1)
		{
			pnlreward_Lb.text = "争分夺秒求上榜\n敬请期待";
		}
		else
		{
			pnlreward_Lb.text = "上周中奖名单";
		}
	}
}
