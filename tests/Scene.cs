/*
 * Shared base for the tests. For every test it resets the Engine and nulls the game's singleton
 * fields, then offers builders that put game components on new GameObjects with the children and
 * references the game scripts read. Add makes a named GameObject, parents it if asked, and
 * attaches the component. The other builders are made of Add calls and leave popups inactive so
 * they start hidden. Library reads back which animation library a sprite was bound to. Tests run
 * one at a time because the Engine and the singletons are static and shared.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene's objects as the editor would, after a fresh start of the player.</summary>
public abstract class Scene
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. The Engine is
	/// reset first, then singletons are dropped, so no state from an earlier test is reachable
	/// through them.
	/// </summary>
	protected Scene()
	{
		Engine.Reset();
		Restart();
	}

	/// <summary>Drops the game's singletons, as a new start of the game keeping PlayerPrefs.</summary>
	protected static void Restart()
	{
		// Scans every type in the game assembly, found through LoadScene, for non-public static
		// fields whose type is the declaring type itself and sets them to null. Public static
		// fields, and static fields of other types, keep their values.
		foreach (Type t in typeof(LoadScene).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
	}

	protected static T Add<T>(string name, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		// With no parent the object stays at the scene root.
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
		// The play panel starts inactive so the lobby is the panel showing.
		ui.pnlPlay.SetActive(false);
		// A single money viewer with isGold false is registered.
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

	protected static UIPopupEtc Etc()
	{
		UIPopupEtc etc = Add<UIPopupEtc>("etc");
		etc.cbxCateOptions = Add<UICheckbox>("options", etc);
		etc.cbxCateRecords = Add<UICheckbox>("records", etc);
		etc.btnEvent = Add<UIButton>("event", etc);
		etc.btnOpenCredit = Add<UIButton>("credit", etc);
		etc.popupCredit = Add<UIPopupCredit>("credit popup");
		etc.popupCredit.btnClose = Add<UIButton>("close", etc.popupCredit);
		etc.popupCredit.gameObject.SetActive(false);
		etc.cbxOptionSound = Add<UICheckbox>("sound", etc);
		etc.cbxOptionMusic = Add<UICheckbox>("music", etc);
		etc.cbxOptionPerformanceLevel = Add<UICheckbox>("performance", etc);
		etc.lblSystemInfo = Add<UILabel>("info", etc);
		etc.pnlCateOptions = new GameObject("options panel");
		etc.pnlCateRecords = new GameObject("records panel");
		etc.lblScore = Add<UILabel>("score", etc);
		etc.lblScoreSub = Add<UILabel>("score sub", etc);
		etc.lblDistance = Add<UILabel>("distance", etc);
		etc.lblPlayCount = Add<UILabel>("play count", etc);
		etc.lblGetMoney = Add<UILabel>("get money", etc);
		// The whole popup starts inactive. Tests open it through its Open method.
		etc.gameObject.SetActive(false);
		return etc;
	}

	protected static DecoSprite Deco(string name, Component parent)
	{
		DecoSprite deco = Add<DecoSprite>(name, parent);
		deco.ani = Add<tk2dAnimatedSprite>("ani", deco);
		return deco;
	}

	protected static CharacterPerview Perview()
	{
		CharacterPerview p = Add<CharacterPerview>("preview");
		p.displayPlayer = Add<Player>("player", p);
		p.displayPlayer.ani = Add<tk2dAnimatedSprite>("ani", p.displayPlayer);
		p.displayPlayer.deco0 = Deco("deco0", p.displayPlayer);
		p.displayVehicle = Add<Vehicle>("vehicle", p);
		p.displayVehicle.ani = Add<tk2dAnimatedSprite>("ani", p.displayVehicle);
		p.displayVehicle.wing = Deco("wing", p.displayVehicle);
		p.displayVehicle.decowing = Deco("decowing", p.displayVehicle);
		// decos is filled at indexes 0 to 2 but never created here, so Vehicle must already hold
		// an array with at least three slots.
		for (int i = 0; i < 3; i++) p.displayVehicle.decos[i] = Deco("deco" + i, p.displayVehicle);
		p.displayPetLand = Add<PetLand>("land pet", p);
		p.displayPetLand.ani = Add<tk2dAnimatedSprite>("ani", p.displayPetLand);
		p.displayPetSky = Add<PetSky>("sky pet", p);
		p.displayPetSky.ani = Add<tk2dAnimatedSprite>("ani", p.displayPetSky);
		// The sky pet gets an Animation holding pet_sky and stop clips. PreviewTests checks that
		// an animation is playing after the refresh.
		Animation flight = p.displayPetSky.gameObject.AddComponent<Animation>();
		flight.AddClip(new AnimationClip("pet_sky", 1f), "pet_sky");
		flight.AddClip(new AnimationClip("stop", 1f), "stop");
		p.pnlRuneStone = Add<UISprite>("rune", p);
		p.pnlRuneStoneBack = Add<UISprite>("rune back", p);
		return p;
	}

	/// <summary>The library an animated sprite was given, by the code it was made for.</summary>
	protected static string Library(tk2dAnimatedSprite ani) { return ani.anim == null ? null : ani.anim.gameObject.name; }
}

/// <summary>An owner that calls a part each frame, as the game's own scripts do.</summary>
public class Owner : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before the owner's first Update, which calls it with no null check.
	/// </summary>
	public Action update;
	void Update() { update(); }
}
