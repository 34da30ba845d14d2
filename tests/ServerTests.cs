/*
 * Tests the screens that fetch data over HTTP from a local GameServer: the world ranking panel
 * with its preview and nickname editor, and the event panel with its reward popups. Each test
 * instance gets its own temp folder. Reply writes there the JSON expected back for a request name,
 * and the game's persistent data path points at the same folder so cached replies can be read.
 * Fetch writes a reply, builds the ranking UI, starts the connection and pumps real-time frames
 * until an outcome shows. Dispose stops the server after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The jobs that talk to the game server: its stand-in runs on a free loopback port.</summary>
public class ServerTests : Scene, IDisposable
{
	/// <summary>
	/// One new temp directory per test instance. It holds both the server's replies and
	/// Application.persistentDataPath.
	/// </summary>
	private readonly string folder = Directory.CreateTempSubdirectory("server").FullName;
	private readonly GameServer server;

	public ServerTests()
	{
		server = new GameServer(folder);
		// NewEvent's URL is pointed at this server so the game's requests reach it.
		NewEvent.GetInstance().URL = server.URL;
		Application.persistentDataPath = folder;
	}

	public void Dispose() { server.Stop(); }

	private void Reply(string name, string json) { File.WriteAllText(Path.Combine(folder, name + ".json"), json); }

	/// <summary>Runs frames in real time until the condition holds, while the reply comes in.</summary>
	private static void RunUntil(Func<bool> done)
	{
		// Runs at most 1000 frames with a 20 ms sleep each, about 20 seconds, so the reply has
		// real time to arrive. If the condition never holds, the loop ends without failing and the
		// asserts that follow decide.
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(20);
		}
	}

	private static string Row(int rank, string nick, string duid, string chrid, string ridid, string ridev, string pt1id = "")
	{
		// Every value is a JSON string. Score is rank × 1234567 and distance rank × 1000, so rank
		// 1 gives "1234567", shown as 1,234,567, and "1000", shown as 1,000米. Levels, the second
		// pet and the rune are fixed.
		return "{\"rank\":\"" + rank + "\",\"nick\":\"" + nick + "\",\"score\":\"" + rank * 1234567 + "\",\"dist\":\"" + rank * 1000 + "\",\"duid\":\"" + duid +
			"\",\"chrid\":\"" + chrid + "\",\"chrlv\":\"1\",\"ridid\":\"" + ridid + "\",\"ridlv\":\"2\",\"ridev\":\"" + ridev + "\",\"pt1id\":\"" + pt1id + "\",\"pt2id\":\"\",\"rune\":\"rune_1\"}";
	}

	/// <summary>
	/// result "1" marks success. With no rows the rank array is empty.
	/// </summary>
	private static string Ranking(params string[] rows) { return "{\"result\":\"1\",\"data\":{\"rank\":[" + string.Join(",", rows) + "]}}"; }

	private wrPanelConnectManager Connector()
	{
		wrPanelConnectManager c = Add<wrPanelConnectManager>("connector");
		c.connectErr = new GameObject("message");
		c.wrPanel = new GameObject("ranking");
		c.netLoadingPanel = new GameObject("loading");
		c.errText = Add<UILabel>("text", c);
		// wrPnl is parented under wrPanel, which is why the first ranking test checks that the
		// parent became active.
		WorldRankingPanel p = c.wrPnl = Add<WorldRankingPanel>("panel", c.wrPanel.transform);
		p.netLoadingPanel = c.netLoadingPanel;
		p.WorldRankingUI = Add<UIPanel>("clip", p);
		p.WorldRankingUIObj = new GameObject("rows");
		// Six rows: the first three ranks use sprites in lblRank123 and the rest use labels in
		// lblRank456. Each row's button sits under a holder object inside its LastPanel, named
		// myWRPanel1 to myWRPanel6.
		p.LastPanel = new GameObject[6];
		p.lblRank123 = new List<UISprite>();
		p.lblRank456 = new List<UILabel>();
		p.lblPlayerName = new List<UILabel>();
		p.lblPlayerScore = new List<UILabel>();
		p.btnPlayer = new List<UIButton>();
		p.btnChangeNick = new List<UIButton>();
		p.btnSprite = new List<UISprite>();
		p.bgPlayer = new List<UISprite>();
		for (int i = 0; i < 6; i++)
		{
			if (i < 3) p.lblRank123.Add(Add<UISprite>("rank", p));
			if (i < 3) p.lblRank456.Add(Add<UILabel>("rank", p));
			p.LastPanel[i] = new GameObject("myWRPanel" + (i + 1));
			GameObject holder = new GameObject("holder");
			holder.transform.parent = p.LastPanel[i].transform;
			p.btnPlayer.Add(Add<UIButton>("player", holder.transform));
			p.btnSprite.Add(Add<UISprite>("sprite", p.btnPlayer[i]));
			p.lblPlayerName.Add(Add<UILabel>("name", p));
			p.lblPlayerScore.Add(Add<UILabel>("score", p));
			p.btnChangeNick.Add(Add<UIButton>("nick", p));
			p.bgPlayer.Add(Add<UISprite>("bg", p));
		}
		p.wrPreviewPanel = Add<UIWRPreviewPanel>("preview panel");
		p.wrPreviewPanel.lblName = Add<UILabel>("name", p.wrPreviewPanel);
		p.wrPreviewPanel.lblScore = Add<UILabel>("score", p.wrPreviewPanel);
		p.wrPreviewPanel.lblDistance = Add<UILabel>("distance", p.wrPreviewPanel);
		// The preview panel reuses the Perview builder and starts hidden.
		p.wrPreviewPanel.characterPerview = Perview();
		p.wrPreviewPanel.gameObject.SetActive(false);
		p.inputNick = Add<UIInputNick>("input nick");
		p.inputNick.input = Add<UIInput>("input", p.inputNick);
		p.inputNick.btnOK = Add<UIButton>("ok", p.inputNick);
		p.inputNick.worldRankingPanel = p;
		p.inputNick.gameObject.SetActive(false);
		return c;
	}

	private wrPanelConnectManager Fetch(string reply)
	{
		Reply("getwklrank", reply);
		wrPanelConnectManager c = Connector();
		c.StartConnect();
		// Stops on success, when the ranking panel shows, or on any error, when the error label no
		// longer holds its loading text.
		RunUntil(() => c.wrPanel.activeSelf || c.errText.text != "正在加载中！");
		return c;
	}

	[Fact]
	public void RankingFillsTheRowsFromTheServersReply()
	{
		string uid = NewEvent.GetInstance().uid;
		// Six rows with ranks 1 to 5 and 57. The last carries this device's uid, row 2 has an
		// empty nick and row 4 has no character. Expected: ranks 4, 5 and 57 go to the label slots
		// and the empty nick shows as Player. The own row is index 5 and gets its own background
		// and nickname button. The raw reply is cached in rankcache.txt.
		string reply = Ranking(Row(1, "A", "x", "CHAR3", "RIDE2", "1"), Row(2, "", "x", "CHAR2", "", "0"), Row(3, "C", "x", "CHAR1", "RIDE1", "0"),
			Row(4, "D", "x", "", "", "0"), Row(5, "E", "x", "CHAR1", "", "0"), Row(57, "Me", uid, "CHAR1", "", "0"));
		WorldRankingPanel p = Fetch(reply).wrPnl;
		Assert.True(p.gameObject.transform.parent.gameObject.activeSelf);
		Assert.False(p.netLoadingPanel.activeSelf);
		Assert.True(p.lblRank123[2].gameObject.activeSelf);
		Assert.Equal(new[] { "4", "5", "57" }, p.lblRank456.ConvertAll(l => l.text));
		Assert.Equal("Player", p.lblPlayerName[1].text);
		Assert.Equal("1,234,567", p.lblPlayerScore[0].text);
		Assert.Equal("ranking_btn_p2_e", p.btnSprite[0].spriteName);
		Assert.Equal("ranking_btn_c2", p.btnSprite[1].spriteName);
		Assert.Equal("ranking_btn_c1", p.btnSprite[3].spriteName);
		Assert.Equal(5, p.myRankPos);
		Assert.Equal("bg_ranking_list01", p.bgPlayer[5].spriteName);
		Assert.True(p.btnChangeNick[5].gameObject.activeSelf);
		Assert.False(p.btnChangeNick[0].gameObject.activeSelf);
		Assert.Equal(-175f, p.WorldRankingUI.clipRange.y);
		Assert.Equal(reply, File.ReadAllText(Path.Combine(folder, "rankcache.txt")).Trim());
	}

	[Fact]
	public void FiveOrFewerRowsLeaveTheRestEmpty()
	{
		// With two rows the panels past index 1 hide, the third top-rank sprite hides, the label
		// slots are emptied and the own row sits at index 1.
		WorldRankingPanel p = Fetch(Ranking(Row(1, "A", "x", "CHAR3", "", "0"), Row(2, "B", NewEvent.GetInstance().uid, "CHAR2", "", "0"))).wrPnl;
		Assert.True(p.LastPanel[1].activeSelf);
		Assert.False(p.LastPanel[2].activeSelf);
		Assert.False(p.lblRank123[2].gameObject.activeSelf);
		Assert.Equal(string.Empty, p.lblRank456[0].text);
		Assert.Equal(1, p.myRankPos);
		Assert.Equal(-11.2f, p.WorldRankingUI.clipRange.y);
		Assert.Equal(-157f, p.WorldRankingUIObj.transform.localPosition.y);
	}

	[Fact]
	public void RankingMessagesForNoNetworkServerDownAndRefusal()
	{
		// With no reachability the message is expected at once, before any frame runs.
		Application.internetReachability = NetworkReachability.NotReachable;
		wrPanelConnectManager c = Connector();
		c.StartConnect();
		Assert.Equal("请连接网络，参与全球排名！", c.errText.text);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// result "0" gives the sleepy-server message and keeps the ranking panel hidden. A body
		// that isn't JSON gives the data-error message and hides the loading panel.
		c = Fetch("{\"result\":\"0\",\"data\":\"busy\"}");
		Assert.Equal("服务器大叔在打瞌睡,\n请重试...", c.errText.text);
		Assert.False(c.wrPanel.activeSelf);

		c = Fetch("busy");
		Assert.Equal("服务器数据错误", c.errText.text);
		Assert.False(c.netLoadingPanel.activeSelf);

		// With the server stopped the request fails outright. The same data-error message is
		// expected, now with the connectErr object shown.
		server.Stop();
		c = Fetch(Ranking());
		Assert.Equal("服务器数据错误", c.errText.text);
		Assert.True(c.connectErr.activeSelf);
	}

	[Fact]
	public void RowOpensThePreviewAndTheNicknameIsChanged()
	{
		// Row 1 has RIDE2 with ev "1" and PET7 as its first pet. Row 2 is the device's own row.
		WorldRankingPanel p = Fetch(Ranking(Row(1, "A", "x", "CHAR3", "RIDE2", "1", "PET7"), Row(2, "B", NewEvent.GetInstance().uid, "CHAR2", "", "0"))).wrPnl;
		Click(p.btnPlayer[0]);
		UIWRPreviewPanel preview = p.wrPreviewPanel;
		Assert.True(preview.gameObject.activeSelf);
		Assert.Equal("A", preview.lblName.text);
		Assert.Equal("1,234,567", preview.lblScore.text);
		// The distance of rank 1 is 1000, formatted with a thousands separator and the 米 suffix.
		Assert.Equal("1,000米", preview.lblDistance.text);
		Assert.Equal("CHAR3", Library(preview.characterPerview.displayPlayer.ani));
		Assert.Equal("RIDE2", Library(preview.characterPerview.displayVehicle.ani));
		Assert.Equal("PET7", Library(preview.characterPerview.displayPetSky.ani));

		// Only the own row, index 1, has an active nickname button.
		Click(p.btnChangeNick[1]);
		Assert.True(p.inputNick.gameObject.activeSelf);
		p.inputNick.input.text = "Runner";
		Click(p.inputNick.btnOK);
		Assert.Equal("Runner", PlayerPrefs.GetString("UsingPlayerNick"));
		Assert.Equal("Runner", p.lblPlayerName[1].text);
		// The expected x is 115.5285 + 6 × 30 + 10 = 305.5285, where 6 matches the length of
		// Runner. It is compared to three decimals.
		Assert.Equal(115.5285f + 6 * 30f + 10f, p.btnChangeNick[1].transform.localPosition.x, 3);
		Click(p.btnChangeNick[1]);
		// An empty nickname turns the shown name back to Player.
		p.inputNick.input.text = string.Empty;
		Click(p.inputNick.btnOK);
		Assert.Equal("Player", p.lblPlayerName[1].text);
	}

	private static UIPopupReward Reward(string name)
	{
		UIPopupReward r = Add<UIPopupReward>(name);
		r.btnClose = Add<UIButton>("close", r);
		r.NumberID = Add<UILabel>("id", r);
		r.RewardText = Add<UILabel>("text", r);
		r.RewardNumber = Add<UILabel>("number", r);
		r.MoneyOBJ = new GameObject("money");
		r.GoldOBJ = new GameObject("gold");
		r.PropOBJ = new GameObject("prop");
		// Every reward popup starts hidden until a claim opens it.
		r.gameObject.SetActive(false);
		return r;
	}

	private static UIPopup_EventPanel EventPanel()
	{
		// A lobby, a NetworkManager and a shop slot are created beside the panel so these objects
		// exist in the scene when it runs.
		Lobby();
		Add<NetworkManager>("network");
		Add<UINewShopItemSlot>("shop slot");
		UIPopup_EventPanel e = Add<UIPopup_EventPanel>("event panel");
		e.CloseButton = Add<UIButton>("close", e);
		e.PromptSprite = Add<UISprite>("prompt", e);
		e.PromptSprite.gameObject.SetActive(false);
		e.Notice_Version_Time = Add<UILabel>("version", e);
		e.pnlreward_Lb = Add<UILabel>("winners label", e);
		e.WREvent_list_Version_Time = Add<UILabel>("date", e);
		e.btnPnlrewardlist = Add<UIButton>("winners", e);
		e.btnWinnersList = Add<UIButton>("events", e);
		e.btnRealreward = Add<UIButton>("claim", e);
		e.WREvent_list = Add<UIPopupWREvent>("event list");
		e.WREvent_list.btnClose = Add<UIButton>("close", e.WREvent_list);
		e.WREvent_list.gameObject.SetActive(false);
		e.Pnlreward_list = Add<UIPopupPnlreward_list>("winners list");
		e.Pnlreward_list.btnClose = Add<UIButton>("close", e.Pnlreward_list);
		e.Pnlreward_list.gameObject.SetActive(false);
		e.Reward1 = Reward("prize");
		e.Reward2 = Reward("items");
		e.RewardBntImage = Add<UISprite>("claim image", e);
		e.RewardText = Add<UILabel>("claim text", e);
		e.Real_reward = new GameObject("claim panel");
		return e;
	}

	/// <summary>
	/// The asserts tie these fields to the panel. oid is shown as the prize id and top entries as
	/// prize texts. acdate becomes the event-list date, and vertime and ver make the notice line,
	/// ver "123" showing as V1.2.3.
	/// </summary>
	private static string Event(int ano, int isreward) { return "{\"result\":\"1\",\"data\":{\"ano\":" + ano + ",\"isreward\":" + isreward + ",\"oid\":\"A77\",\"top\":[\"first\",\"second\"],\"acdate\":\"12.01-12.31\",\"ver\":\"123\",\"vertime\":\"12.10\"}}"; }

	[Fact]
	public void EventButtonFillsTheEventPanel()
	{
		UIPopup_EventPanel e = EventPanel();
		UIPopupEtc etc = Etc();
		etc.Open();
		// The stored Version 122 and Event 2 are older than the reply's ver 123 and ano 3. The
		// test expects this to store the new version, set IsEvent and show the prompt sprite.
		PlayerPrefs.SetString("Version", "122");
		PlayerPrefs.SetInt("Event", 2);
		Reply("getevent", Event(3, 1));
		Click(etc.btnEvent);
		RunUntil(() => e.gameObject.activeSelf);
		Engine.Frame();
		Assert.Equal("12.01-12.31", e.WREvent_list_Version_Time.text);
		Assert.Equal("12.10  V1.2.3", e.Notice_Version_Time.text);
		Assert.Equal("123", PlayerPrefs.GetString("Version"));
		Assert.True(UIPopup_EventPanel.IsEvent);
		Assert.True(e.PromptSprite.gameObject.activeSelf);
		Assert.Equal("hongdongjiangli1", e.RewardBntImage.spriteName);
		Assert.Equal("上周中奖名单", e.pnlreward_Lb.text);

		// Opening the event list stores ano 3 under Event and hides the prompt.
		Click(e.btnWinnersList);
		Assert.True(e.WREvent_list.gameObject.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Event"));
		Assert.False(e.PromptSprite.gameObject.activeSelf);
		Click(e.btnPnlrewardlist);
		Assert.True(e.Pnlreward_list.gameObject.activeSelf);
		// With isreward 1, claiming shows the first prize text with id A77, hides the claim panel
		// and stores ano under event_Complete. Reopening the panel therefore keeps the claim panel
		// hidden.
		Click(e.btnRealreward);
		Assert.True(e.Reward1.gameObject.activeSelf);
		Assert.Equal("A77", e.Reward1.NumberID.text);
		Assert.Equal("first", e.Reward1.RewardText.text);
		Assert.False(e.Real_reward.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("event_Complete"));
		Click(e.CloseButton);
		Click(etc.btnEvent);
		RunUntil(() => e.gameObject.activeSelf);
		Assert.False(e.Real_reward.activeSelf);
	}

	[Fact]
	public void EventRewardsPerCodeAndTheWinnersListAfterTheFirstEvent()
	{
		UIPopup_EventPanel e = EventPanel();
		PlayerInfo player = PlayerInfo.GetInstance();
		NewEvent ev = NewEvent.GetInstance();
		// OnRealreward is called directly with a chosen reward code. Code 3 shows the second top
		// entry. Code 29 brings PlayerPrefs gold to 50 and code 99 brings money to 10000. Code 100
		// gives two each of items 0, 1 and 3, plus two DoubleScore potions.
		ev.TopEventjd = LitJson.JsonMapper.ToObject("[\"first\",\"second\"]");
		ev.isreward = 3;
		e.OnRealreward(null);
		Assert.Equal("second", e.Reward1.RewardText.text);
		ev.isreward = 29;
		e.OnRealreward(null);
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		ev.isreward = 99;
		e.OnRealreward(null);
		Assert.Equal(10000, player.money);
		ev.isreward = 100;
		e.OnRealreward(null);
		Assert.Equal(new[] { 2, 2, 0, 2 }, player.items);
		Assert.Equal(2, player.luckyPotions["DoubleScore"]);

		// With isreward 0 and Event 1, opening keeps the claim panel hidden, the winners label
		// shows its waiting text, and the winners list does not open.
		ev.isreward = 0;
		PlayerPrefs.SetInt("Event", 1);
		e.Open();
		Assert.False(e.Real_reward.activeSelf);
		Assert.Equal("争分夺秒求上榜\n敬请期待", e.pnlreward_Lb.text);
		e.OnPnlrewardlist(null);
		Assert.False(e.Pnlreward_list.gameObject.activeSelf);
	}
}
