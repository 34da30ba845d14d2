/*
 * Runs the card lottery popup. The constructor builds a lobby, a pet popup, a system popup, a
 * sound manager, a shop slot and a lottery of eight cards, then opens the lottery. The tests buy
 * one pick or five, pick cards and check that each prize shown is exactly what was credited. They
 * also check that lacking money or gold charges nothing and offers the shops, and that no card can
 * be picked while the deck shuffles or after the bought picks are used up.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LotteryTests : Scene
{
	private readonly UIManager ui;
	private readonly UIPopupDrawLottery lottery;
	private readonly UISystemPopup systemPopup;
	private readonly AudioSource superSound;

	// What each prize image credits.
	private static readonly Dictionary<string, string> prizeKey = new Dictionary<string, string> {
		{ "money", "money" }, { "moneyX2500", "money" }, { "moneyX75000", "money" }, { "goldx10", "gold" },
		{ "item_dashx3", "item0" }, { "item_sheildx1", "item1" }, { "item_lastsputx2", "item2" }, { "item_relayx1", "item3" },
		{ "item_super_dashx1", "LP001" }, { "item_super_lastsputx1", "LP012" }, { "item_super_relayx1", "LP021" },
		{ "item_double_scorex1", "DoubleScore" }, { "item_petx1", "pets" }, { "luke", "chars" } };

	public LotteryTests()
	{
		ui = Lobby();
		ui.popupChangePet = Add<UIPopupChangePet>("change pet");
		ui.popupChangePet.viewerMoney = Viewer(false);
		ui.popupChangePet.viewerGold = Viewer(true);
		ui.popupChangePet.popupPetDetail = new GameObject("pet detail");
		ui.popupChangePet.popupPetDetail.SetActive(false);
		ui.popupChangePet.lblPetDetail = Add<UILabel>("pet detail label");
		systemPopup = Add<UISystemPopup>("system popup");
		systemPopup.lblTitle = Add<UILabel>("title", systemPopup);
		systemPopup.lblContent = Add<UILabel>("content", systemPopup);
		systemPopup.btnOK = Add<UIButton>("ok", systemPopup);
		systemPopup.btnCancel = Add<UIButton>("cancel", systemPopup);
		systemPopup.pnlMoneyShop = new GameObject("money shop");
		systemPopup.pnlMoneyShop.SetActive(false);
		systemPopup.gameObject.SetActive(false);
		SoundManager sounds = Add<SoundManager>("sounds");
		sounds.lotteryGet_superItem = Add<SoundItem>("super item", sounds);
		// The super-item sound gets a source so a test can see whether it played; in the stub,
		// isPlaying stays true once Play is called.
		superSound = sounds.lotteryGet_superItem.gameObject.AddComponent<AudioSource>();
		UINewShopItemSlot slot = Add<UINewShopItemSlot>("shop slot");
		// Four labels, one for each of the four item counts, so the slot can show what the lottery
		// credited.
		for (int i = 0; i < 4; i++) slot.lblItemNumber.Add(Add<UILabel>("item" + i, slot));

		lottery = Add<UIPopupDrawLottery>("lottery");
		lottery.viewerMoney = Viewer(false);
		lottery.viewerGold = Viewer(true);
		lottery.popupChangePet = ui.popupChangePet;
		lottery.finger1 = Add<tk2dAnimatedSprite>("finger1", lottery);
		lottery.finger2 = Add<tk2dAnimatedSprite>("finger2", lottery);
		lottery.lblTip = Add<UILabel>("tip", lottery);
		lottery.btnBuy = Add<UIButton>("buy", lottery);
		lottery.btnBuyX5 = Add<UIButton>("buy x5", lottery);
		lottery.btnClose = Add<UIButton>("close", lottery);
		lottery.AllCard = Add<Animation>("all cards", lottery).gameObject;
		// The whole deck carries a 1.5 s shuffle clip as its default clip, the one
		// Animation.Play() with no name starts.
		lottery.AllCard.animation.clip = new AnimationClip("shuffle", 1.5f);
		for (int i = 0; i < 8; i++)
		{
			Animation card = Add<Animation>("card" + (i + 1), lottery.AllCard.transform);
			lottery.objCard.Add(card.gameObject);
			lottery.btnCard.Add(Add<UIButton>("choose", card));
			lottery.cardFace.Add(new GameObject("face"));
			lottery.cardFace[i].transform.parent = card.transform;
			// Turning a card swaps its face and its choose button.
			foreach (bool toBack in new[] { true, false })
			{
				AnimationClip turn = new AnimationClip(toBack ? "card_rotation_toBack" : "card_rotation_toFace", 0.3f);
				// Each turn lasts 0.3 s; in the stub its active curves apply the moment it starts,
				// so turning to the back shows the choose button and hides the face, and turning
				// to the face does the reverse.
				turn.activeCurves[lottery.btnCard[i].gameObject] = toBack;
				turn.activeCurves[lottery.cardFace[i]] = !toBack;
				card.AddClip(turn, turn.name);
			}
			lottery.item.Add(Add<UISprite>("item", card));
			lottery.itemNumber.Add(Add<UILabel>("number", card));
			lottery.lblItemName.Add(Add<UILabel>("name", card));
		}
		lottery.Open();
	}

	private static Dictionary<string, int> Holdings()
	{
		PlayerInfo p = PlayerInfo.GetInstance();
		Dictionary<string, int> h = new Dictionary<string, int> {
			{ "money", p.money }, { "gold", p.gold }, { "pets", p.unlockPetsDic.Count }, { "chars", p.unlockCharsDic.Count } };
		// Four item counts, matching the four item keys the prize table maps to.
		for (int i = 0; i < 4; i++) h["item" + i] = p.items[i];
		foreach (string potion in new[] { "LP001", "LP012", "LP021", "DoubleScore" })
			h[potion] = p.luckyPotions.ContainsKey(potion) ? p.luckyPotions[potion] : 0;
		return h;
	}

	/// <summary>Picks card i and checks that what it shows is what was credited, and nothing else.</summary>
	private void Pick(int i)
	{
		Dictionary<string, int> before = Holdings();
		Click(lottery.btnCard[i]);
		Dictionary<string, int> after = Holdings();
		string key = prizeKey[lottery.item[i].spriteName];
		// A card showing "goldx10" with number "10" adds 10 to gold; an empty number counts as
		// one. The expected and actual holdings are built in the same key order, so comparing the
		// joined strings checks every holding at once.
		before[key] += lottery.itemNumber[i].text == string.Empty ? 1 : int.Parse(lottery.itemNumber[i].text);
		Assert.Equal(string.Join(" ", before), string.Join(" ", after));
		// The name is blank just after the pick and filled in within 1.2 s.
		Assert.Equal(string.Empty, lottery.lblItemName[i].text);
		Engine.Run(1.2f);
		Assert.NotEqual(string.Empty, lottery.lblItemName[i].text);
		if (key == "pets")
		{
			// A pet prize also opens the pet detail popup within a further 0.4 s.
			Engine.Run(0.4f);
			Assert.True(ui.popupChangePet.popupPetDetail.activeSelf);
		}
	}

	[Fact]
	public void BuyFivePicksCreditsEachPrizeShown()
	{
		Assert.Equal("item_super_dashx1", lottery.item[0].spriteName);
		Engine.Click(lottery.cardFace[0]);
		Assert.True(lottery.finger1.gameObject.activeSelf);

		PlayerInfo.GetInstance().gold = 25;
		Click(lottery.btnBuyX5);
		// Five picks cost 10 gold: 25 less 10 leaves the 15 that is saved.
		Assert.Equal(15, PlayerPrefs.GetInt("gold"));
		Assert.False(lottery.btnClose.isEnabled);
		Assert.True(lottery.objCard[0].animation.isPlaying);
		Engine.Run(0.3f);
		Assert.True(lottery.AllCard.animation.isPlaying);
		// After the click the cards turn for 0.3 s and then the deck shuffles; a further 1.6 s
		// passes the shuffle's 1.5 s, so the cards can be picked.
		Engine.Run(1.6f);
		bool super = false;
		for (int i = 0; i < 5; i++)
		{
			Pick(i);
			// Any name in this list counts as a super prize; the super sound must be playing
			// exactly when at least one came up.
			super |= new[] { "双倍得分", "超级接力", "超级冲刺", "超级猛冲", "红宝石", "召唤符" }.Contains(lottery.lblItemName[i].text);
		}
		Assert.Equal(super, superSound.isPlaying);
		Engine.Run(0.6f);
		Assert.True(lottery.btnBuy.isEnabled && lottery.btnBuyX5.isEnabled && lottery.btnClose.isEnabled);

		Click(lottery.btnClose);
		Assert.True(lottery.gameObject.activeSelf);
		// Closing takes about 0.3 s before the popup hides; after that, the lobby's money viewer
		// and the shop slot show the updated values.
		Engine.Run(0.3f);
		Assert.False(lottery.gameObject.activeSelf);
		Assert.Equal(UIManager.GetCommaScore(PlayerInfo.GetInstance().money), ui.moneyViewers[0].lblValue.text);
		Assert.Equal(PlayerInfo.GetInstance().items[0].ToString(), UINewShopItemSlot.GetInstance().lblItemNumber[0].text);
	}

	[Fact]
	public void NotEnoughChargesNothingAndOffersTheShops()
	{
		PlayerInfo.GetInstance().money = 999;
		PlayerInfo.GetInstance().gold = 9;
		// One pick costs 1000 (the last test goes from 1500 to 500), so 999 is short: nothing is
		// charged and the money shop is offered.
		Click(lottery.btnBuy);
		Assert.Equal(999, PlayerInfo.GetInstance().money);
		Assert.Equal(TextDatas.POPUP_BUY_MONEY_TITLE, systemPopup.lblTitle.text);
		Click(systemPopup.btnOK);
		Assert.True(systemPopup.pnlMoneyShop.activeSelf);
		Assert.False(systemPopup.gameObject.activeSelf);

		Click(lottery.btnBuyX5);
		Assert.Equal(TextDatas.POPUP_BUY_GOLD_TITLE, systemPopup.lblTitle.text);
		Click(systemPopup.btnOK);
		// OK starts a gold purchase on the Android side, which the stub billing never confirms, so
		// gold stays at 9 and buying is enabled again.
		Engine.Run(1f);
		Assert.Equal(9, PlayerInfo.GetInstance().gold);
		Assert.Contains(AndroidManager.PURCHASE_GOLD + 10, AndroidJavaObject.calls[1]);
		Assert.True(lottery.btnBuy.isEnabled);
		// With no picks bought, clicking a card credits nothing and charges nothing.
		Click(lottery.btnCard[0]);
		Assert.Equal(999, PlayerInfo.GetInstance().money);
	}

	[Fact]
	public void NoPickWhileShufflingOrOnceUsedUp()
	{
		PlayerInfo.GetInstance().money = 1500;
		Click(lottery.btnBuy);
		Assert.Equal(500, PlayerInfo.GetInstance().money);
		Dictionary<string, int> bought = Holdings();
		// The turn and shuffle take 0.3 s plus 1.5 s, ending at 1.8 s; at 1.7 s the deck is still
		// shuffling, so the pick is refused, while 0.2 s later, at 1.9 s, it goes through.
		Engine.Run(1.7f);
		Click(lottery.btnCard[0]);
		Assert.Equal(bought, Holdings());
		Engine.Run(0.2f);
		Pick(1);
		Dictionary<string, int> picked = Holdings();
		Engine.Run(1f);
		// The single bought pick is used up, so another card credits nothing, and buying is open
		// again.
		Click(lottery.btnCard[2]);
		Assert.Equal(picked, Holdings());
		Assert.True(lottery.btnBuy.isEnabled);
	}
}
