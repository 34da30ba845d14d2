/*
 * Drives the lobby that Scene.Lobby builds: the options and records popup, event popups that close
 * one another, the challenge and next-map rewards, the start-game tips, saving and reloading
 * PlayerInfo, and comma grouping of scores.
 */
using UnityEngine;
using Xunit;

public class LobbyTests : Scene
{
	private readonly UIManager ui;

	/// <summary>
	/// xUnit makes a new instance for every test, so each test gets its own lobby from this
	/// constructor.
	/// </summary>
	public LobbyTests() { ui = Lobby(); }

	[Fact]
	public void SettingsAreKeptAndRecordsShown()
	{
		MainUIEffectManager effects = Add<MainUIEffectManager>("effects");
		// A bare object is enough here, since only its active flag is read when the performance
		// option is clicked.
		effects.snowEffect = new GameObject("snow");
		UIPopupEvent other = Add<UIPopupEvent>("other");
		// Another popup is opened first, so the asserts can show that opening the options popup
		// closes it.
		other.Open();
		PlayerInfo player = PlayerInfo.GetInstance();
		player.recordScore = 1234567;
		player.recordDistance = 12345;
		// With sound at 0 before the popup opens, its sound box opens unchecked, while music, left
		// alone, opens checked.
		Options.GetInstance().SetSoundVol(0f);
		UIPopupEtc etc = Etc();
		// Checking the records tab before Open makes Open show the records panel and hide the
		// options panel.
		etc.cbxCateRecords.isChecked = true;
		etc.Open();

		Assert.False(other.gameObject.activeSelf);
		Assert.True(etc.gameObject.activeSelf);
		Assert.True(etc.pnlCateRecords.activeSelf);
		Assert.False(etc.pnlCateOptions.activeSelf);
		Assert.Equal("1,234,567", etc.lblScore.text);
		// The expected distance is a tenth of 12345 with the remainder dropped, 1,234, grouped
		// like the score.
		Assert.Equal("距离 1,234米", etc.lblDistance.text);
		Assert.False(etc.cbxOptionSound.isChecked);
		Assert.True(etc.cbxOptionMusic.isChecked);

		// Each click flips one option: music drops to 0, sound comes back to 1, and the
		// performance box hides the snow.
		Click(etc.cbxOptionMusic);
		Assert.Equal(0f, Options.GetInstance().GetBGMVol());
		Click(etc.cbxOptionSound);
		Assert.Equal(1f, Options.GetInstance().GetSoundVol());
		Click(etc.cbxOptionPerformanceLevel);
		Assert.False(effects.snowEffect.activeSelf);
		ui.CloseAllPopups();
		Assert.False(etc.gameObject.activeSelf);

		// On reopening, the boxes stand as the clicks left them, and a second performance click
		// shows the snow again.
		etc.Open();
		Assert.True(etc.cbxOptionSound.isChecked);
		Assert.False(etc.cbxOptionMusic.isChecked);
		Assert.False(etc.cbxOptionPerformanceLevel.isChecked);
		Click(etc.cbxOptionPerformanceLevel);
		Assert.True(effects.snowEffect.activeSelf);
		Click(etc.cbxCateOptions);
		Assert.True(etc.pnlCateOptions.activeSelf);
		Assert.False(etc.pnlCateRecords.activeSelf);
		Click(etc.btnOpenCredit);
		Assert.True(etc.popupCredit.gameObject.activeSelf);
	}

	[Fact]
	public void EventPopupClosesTheOthersAndIsClosedWithThem()
	{
		UIPopupEvent first = Add<UIPopupEvent>("first");
		UIPopupEvent second = Add<UIPopupEvent>("second");
		first.Open();
		second.Open();
		Assert.False(first.gameObject.activeSelf);
		Assert.True(second.gameObject.activeSelf);
		ui.CloseAllPopups();
		Assert.False(second.gameObject.activeSelf);
	}

	[Fact]
	public void ChallengePaysTheMapsMoneyOnce()
	{
		UIPopup_challenge challenge = Add<UIPopup_challenge>("challenge");
		challenge.lbTop = Add<UILabel>("top", challenge);
		challenge.AddMoney = Add<UILabel>("money", challenge);
		challenge.OKButton = Add<UIButton>("ok", challenge);
		challenge.prompt = new[] { "map 1", "map 2" };
		challenge.Money = new[] { "100", "500" };
		PlayerInfo.GetInstance().money = 1000;
		// With two maps, mapSelect 2 selects the second entries: the label reads "map 2" and 500
		// is paid on top of 1000, giving 1500, which is also saved along with the map's flag.
		PlayerPrefs.SetInt("mapSelect", 2);
		challenge.Open();
		Assert.Equal("map 2", challenge.lbTop.text);
		Assert.Equal(1500, PlayerInfo.GetInstance().money);
		Assert.Equal(1500, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("map_jl_2"));
		Engine.Frame();
		Click(challenge.OKButton);
		Assert.False(challenge.gameObject.activeSelf);
	}

	[Fact]
	public void TipsCountTheGameAndStartIt()
	{
		UIPopup_character_vehicle tips = Add<UIPopup_character_vehicle>("tips");
		tips.btnColose = Add<UIButton>("close", tips);
		// The tips start hidden so Open has to show them; one Open counts one game start and marks
		// the first game as played.
		tips.gameObject.SetActive(false);
		tips.Open();
		Assert.Equal(1, PlayerInfo.GetInstance().startGameCount);
		Assert.Equal(1, PlayerPrefs.GetInt("startGameCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("isFirstGoGame"));
		Engine.Frame();
		Click(tips.btnColose);
		Assert.False(tips.gameObject.activeSelf);
		Assert.True(ui.pnlPlay.activeSelf);
		Assert.False(ui.pnlLobby.activeSelf);
	}

	[Fact]
	public void NextMapPaysItsRewardAndStartsTheNextGame()
	{
		UIPopup_unlock_next next = Add<UIPopup_unlock_next>("next");
		next.NextButton = Add<UIButton>("next", next);
		next.Next_Prompt = Add<UILabel>("prompt", next);
		next.Next_Money = Add<UILabel>("money", next);
		next.MapID = Add<UISprite>("map", next);
		next.prompt = new[] { "map 2", "map 3", "map 4" };
		next.Money = new[] { "200", "300", "400" };
		AudioSource sound = next.gameObject.AddComponent<AudioSource>();
		// With isUnlockedMap at 3 the sprite is "map_3" and the money balance becomes 300, the
		// second reward listed.
		PlayerPrefs.SetInt("isUnlockedMap", 3);
		next.Open();
		Assert.Equal("map_3", next.MapID.spriteName);
		Assert.Equal(300, PlayerInfo.GetInstance().money);
		// The unlock sound starts between 0.4 s and 0.5 s after Open.
		Engine.Run(0.4f);
		Assert.False(sound.isPlaying);
		Engine.Run(0.1f);
		Assert.True(sound.isPlaying);

		PlayerPrefs.SetInt("mapSelect", 2);
		// With mapSelect 2 the prompt shown is the second entry, "map 3", and its 300 is paid
		// again on top of Open's 300, so 600 is saved.
		next.RewardOpen();
		Assert.Equal("map 3", next.Next_Prompt.text);
		Assert.Equal(600, PlayerPrefs.GetInt("money"));

		// Next moves the selection on from map 2 to map 3 and switches to the play panel.
		Click(next.NextButton);
		Assert.Equal(3, PlayerPrefs.GetInt("mapSelect"));
		Assert.True(ui.pnlPlay.activeSelf);
		Assert.False(next.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerInfoLoadsWhatItSaved()
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		player.money = 4321;
		player.gold = 12;
		player.recordScore = 99;
		player.recordDistance = 770;
		player.characterLevels.Add("CHAR5", 2);
		player.reserveluckyPotion = "LP001";
		player.BuyLockyPotionItemRhino(2, false);
		player.BuyItem(3, 1, 0, 0);
		// The player is fetched again after Restart, so every assert reads the reloaded values
		// rather than the object written above.
		Restart();
		player = PlayerInfo.GetInstance();
		Assert.Equal(4321, player.money);
		Assert.Equal(12, player.gold);
		Assert.Equal(99, player.recordScore);
		Assert.Equal(770, player.recordDistance);
		Assert.Equal(2, player.characterLevels["CHAR5"]);
		Assert.Equal(2, player.luckyPotions["LP001"]);
		Assert.Equal(1, player.items[3]);
	}

	[Fact]
	public void CommaScoreGroupsThousands()
	{
		// Below 1,000 no separator appears; above it a comma comes every three digits from the
		// right.
		Assert.Equal("999", UIManager.GetCommaScore(999));
		Assert.Equal("1,234,567", UIManager.GetCommaScore(1234567));
	}
}
