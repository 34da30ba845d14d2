// The start: does the host's part for the start menu (LoadScene) and no more. It builds the menu
// as the scene would, saves the channel, calls LoadConnect, then presses the buttons named by the
// further arguments (ok is the exit popup's OK, close the open popup's close button) and runs frames,
// printing what the menu shows after each.
// dotnet run --project example -- CHANNEL [start|setup|about|exit|more|ok|close|back]...
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	private static LoadScene menu;
	private static readonly List<GameObject> popups = new List<GameObject>();
	private static int androidShown;

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static T Popup<T>(string name, GameObject root) where T : UIPopupCredit
	{
		GameObject go = Child(name, root);
		T popup = go.AddComponent<T>();
		popup.btnClose = Child("btnClose", go).AddComponent<UIButton>();
		go.SetActive(false);
		popups.Add(go);
		return popup;
	}

	public static void Main(string[] args)
	{
		GameObject root = new GameObject("LoadScene");
		menu = root.AddComponent<LoadScene>();
		menu.btnStartGame = Child("start", root).AddComponent<UIButton>();
		menu.btnSetup = Child("setup", root).AddComponent<UIButton>();
		menu.btnAboutGame = Child("about", root).AddComponent<UIButton>();
		menu.btnExitGame = Child("exit", root).AddComponent<UIButton>();
		menu.btnMoreGame = Child("more", root).AddComponent<UIButton>();
		menu.loadingProgress = Child("slider", root).AddComponent<UISlider>();
		menu.loadingProgressText = Child("label", root).AddComponent<UILabel>();
		menu.popupGameExit = Popup<UIPopupGameExit>("exit popup", root);
		menu.popupGameExit.btnOK = Child("btnOK", menu.popupGameExit.gameObject).AddComponent<UIButton>();
		menu.popupSetup = Popup<UIPopupSetup>("setup popup", root);
		menu.popupAbout = Popup<UIPopupCredit>("about popup", root);

		PlayerPrefs.SetString("whoareyou", args.Length > 0 ? args[0] : string.Empty);
		menu.LoadConnect();
		Step("LoadConnect");
		for (int i = 1; i < args.Length; i++)
		{
			if (args[i] == "back")
				Engine.PressKey(KeyCode.Escape);
			else
			{
				GameObject open = popups.Find(p => p.activeSelf);
				UIButton button = args[i] == "ok" ? menu.popupGameExit.btnOK
					: args[i] == "close" ? (open == null ? null : open.GetComponent<UIPopupCredit>().btnClose)
					: Array.Find(Buttons(), b => b.gameObject.name == args[i]);
				if (button == null)
				{
					Console.WriteLine("no button " + args[i]);
					continue;
				}
				Engine.Click(button.gameObject);
			}
			Step(args[i]);
		}
	}

	/// <summary>Runs a frame and prints the menu; while the play scene loads, runs on until it is loaded.</summary>
	private static void Step(string action)
	{
		do
		{
			Engine.Frame();
			List<string> shown = new List<string>();
			foreach (UIButton b in Buttons())
				if (b.gameObject.activeSelf) shown.Add(b.gameObject.name);
			List<string> open = popups.FindAll(p => p.activeSelf).ConvertAll(p => p.name);
			List<string> android = AndroidJavaObject.calls.GetRange(androidShown, AndroidJavaObject.calls.Count - androidShown);
			androidShown = AndroidJavaObject.calls.Count;
			Console.WriteLine("[{0}] buttons: {1} | popups: {2} | progress: {3} | level: {4} | android: {5}",
				action, Join(shown), Join(open),
				menu.loadingProgressText.gameObject.activeSelf ? menu.loadingProgressText.text : "-",
				Application.loadedLevelName == string.Empty ? "-" : Application.loadedLevelName, Join(android));
		}
		while (menu.loadingProgress.gameObject.activeSelf && Application.loadedLevelName == string.Empty);
	}

	private static UIButton[] Buttons() { return new[] { menu.btnStartGame, menu.btnSetup, menu.btnAboutGame, menu.btnExitGame, menu.btnMoreGame }; }

	private static string Join(List<string> items) { return items.Count == 0 ? "-" : string.Join(", ", items); }
}
