using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene's objects as the editor would, after a fresh start of the player.</summary>
public abstract class Scene
{
	protected Scene()
	{
		Engine.Reset();
		Restart();
	}

	/// <summary>Drops the game's singletons, as a new start of the game keeping PlayerPrefs.</summary>
	protected static void Restart()
	{
		foreach (Type t in typeof(LoadScene).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
	}

	protected static T Add<T>(string name, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	protected static void Click(Component c) { Engine.Click(c.gameObject); }

	/// <summary>The lobby's UIManager with its lobby and play panels and a coin viewer.</summary>
	protected static UIManager Lobby()
	{
		UIManager ui = Add<UIManager>("UIManager");
		ui.pnlLobby = new GameObject("lobby");
		ui.pnlPlay = new GameObject("play");
		ui.pnlPlay.SetActive(false);
		ui.moneyViewers.Add(Viewer(false));
		return ui;
	}

	protected static UIMoneyViewer Viewer(bool isGold)
	{
		UIMoneyViewer viewer = Add<UIMoneyViewer>(isGold ? "gold" : "money");
		viewer.lblValue = Add<UILabel>("value", viewer);
		viewer.isGold = isGold;
		return viewer;
	}
}

/// <summary>An owner that calls a part each frame, as the game's own scripts do.</summary>
public class Owner : MonoBehaviour
{
	public Action update;
	void Update() { update(); }
}
