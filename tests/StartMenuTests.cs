/*
 * Drives the start menu, LoadScene, through channel strings stored in PlayerPrefs under whoareyou.
 * The constructor wires every button and popup field and hides the popups, as they start in the
 * scene. Connect stores a channel, calls LoadConnect and runs one frame. The tests then check
 * which buttons are visible, which popups open, the scene load and the calls recorded by
 * AndroidJavaObject. Shown lists the active buttons by object name, so a case compares with a
 * single string.
 */
using UnityEngine;
using Xunit;

public class StartMenuTests : Scene
{
	private readonly LoadScene menu;

	public StartMenuTests()
	{
		menu = Add<LoadScene>("LoadScene");
		menu.btnStartGame = Add<UIButton>("start", menu);
		menu.btnSetup = Add<UIButton>("setup", menu);
		menu.btnAboutGame = Add<UIButton>("about", menu);
		menu.btnExitGame = Add<UIButton>("exit", menu);
		menu.btnMoreGame = Add<UIButton>("more", menu);
		menu.loadingProgress = Add<UISlider>("slider", menu);
		menu.loadingProgressText = Add<UILabel>("label", menu);
		menu.popupGameExit = Add<UIPopupGameExit>("exit popup", menu);
		menu.popupGameExit.btnClose = Add<UIButton>("cancel", menu.popupGameExit);
		menu.popupGameExit.btnOK = Add<UIButton>("ok", menu.popupGameExit);
		menu.popupSetup = Add<UIPopupSetup>("setup popup", menu);
		menu.popupSetup.btnClose = Add<UIButton>("close", menu.popupSetup);
		menu.popupAbout = Add<UIPopupCredit>("about popup", menu);
		menu.popupAbout.btnClose = Add<UIButton>("close", menu.popupAbout);
		foreach (MonoBehaviour popup in new MonoBehaviour[] { menu.popupGameExit, menu.popupSetup, menu.popupAbout })
			popup.gameObject.SetActive(false);
	}

	private void Connect(string channel)
	{
		// The channel is stored before LoadConnect so that call sees it.
		PlayerPrefs.SetString("whoareyou", channel);
		menu.LoadConnect();
		Engine.Frame();
	}

	private string Shown()
	{
		string shown = string.Empty;
		// The order is fixed as start, setup, about, exit, more, using the object names given in
		// the constructor.
		foreach (UIButton b in new[] { menu.btnStartGame, menu.btnSetup, menu.btnAboutGame, menu.btnExitGame, menu.btnMoreGame })
			if (b.gameObject.activeSelf) shown += b.gameObject.name + " ";
		return shown.Trim();
	}

	[Theory]
	[InlineData("", "start setup about exit more")]
	[InlineData("YidongMM", "start setup about exit")]
	[InlineData("Rennetix_UC", "")]
	public void MenuFollowsTheChannelGroup(string channel, string shown)
	{
		// An empty channel shows all five buttons and one channel drops more. The third shows none
		// and loads scene_play by itself within a second of frames, while the others stay put.
		Connect(channel);
		Assert.Equal(shown, Shown());
		Engine.Run(1f);
		Assert.Equal(channel == "Rennetix_UC" ? "scene_play" : string.Empty, Application.loadedLevelName);
	}

	[Fact]
	public void StartHidesTheMenuAndShowsTheLoadOfScenePlay()
	{
		Connect(string.Empty);
		// Start is expected to hide every button and set GDSOUND to 0. After three frames the
		// progress reads 20% and the slider 0.2, and scene_play is loaded within a second.
		Click(menu.btnStartGame);
		Assert.Equal(string.Empty, Shown());
		Assert.Equal(0, PlayerPrefs.GetInt("GDSOUND", 1));
		Engine.Frame();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("20%", menu.loadingProgressText.text);
		Assert.Equal(0.2f, menu.loadingProgress.sliderValue, 3);
		Engine.Run(1f);
		Assert.Equal("scene_play", Application.loadedLevelName);
		// The progress label stays active after the load.
		Assert.True(menu.loadingProgressText.gameObject.activeSelf);
	}

	[Fact]
	public void SetupAndAboutOpenTheirPopups()
	{
		Connect(string.Empty);
		Click(menu.btnSetup);
		Click(menu.btnAboutGame);
		Assert.True(menu.popupSetup.gameObject.activeSelf);
		Assert.True(menu.popupAbout.gameObject.activeSelf);
		Click(menu.popupAbout.btnClose);
		Assert.False(menu.popupAbout.gameObject.activeSelf);
	}

	[Fact]
	public void ExitAsksThenQuitsOrCancels()
	{
		Connect(string.Empty);
		Click(menu.btnExitGame);
		Assert.True(menu.popupGameExit.gameObject.activeSelf);
		Click(menu.popupGameExit.btnClose);
		Assert.False(menu.popupGameExit.gameObject.activeSelf);
		// Escape reopens the exit popup. Quitting happens only on OK, and with the empty channel
		// no Android call is made.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(menu.popupGameExit.gameObject.activeSelf);
		Assert.False(Application.isQuitting);
		Click(menu.popupGameExit.btnOK);
		Assert.True(Application.isQuitting);
		Assert.Empty(AndroidJavaObject.calls);
	}

	// Baidu's menu hides the exit button, but its back key still exits through Android.
	[Theory]
	[InlineData("YidongGD", 1)]
	[InlineData("Baidu", 0)]
	public void ListedChannelsHandTheExitToAndroid(string channel, int byButton)
	{
		// byButton counts the Android calls made by clicking exit, 0 where the click makes none.
		// Escape adds one more. The first call carries ANDROID_YIDONG_GD_EXIT, and the exit popup
		// never opens.
		Connect(channel);
		Click(menu.btnExitGame);
		Assert.Equal(byButton, AndroidJavaObject.calls.Count);
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(byButton + 1, AndroidJavaObject.calls.Count);
		Assert.Contains(AndroidManager.ANDROID_YIDONG_GD_EXIT, AndroidJavaObject.calls[0]);
		Assert.False(menu.popupGameExit.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("Dianxin", 1)]
	[InlineData("", 0)]
	public void MoreGamesGoesToAndroidForTheListedChannels(string channel, int calls)
	{
		// More games makes one Android call carrying PURCHASE_OPEN_MOREGAME for the listed channel
		// and none for the empty one.
		Connect(channel);
		Click(menu.btnMoreGame);
		Assert.Equal(calls, AndroidJavaObject.calls.Count);
		if (calls > 0) Assert.Contains(AndroidManager.PURCHASE_OPEN_MOREGAME, AndroidJavaObject.calls[0]);
	}
}
