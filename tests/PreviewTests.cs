/*
 * Checks that CharacterPerview.Init followed by RefreshDisplay dresses the preview from codes for
 * a character, a ride, two pets and a rune stone. The first case expects every part shown with its
 * own library. The second expects unknown codes to fall back or hide.
 */
using System;
using UnityEngine;
using Xunit;

public class PreviewTests : Scene
{
	[Fact]
	public void RunnerOnItsRideWithWingsPetsAndRuneStone()
	{
		CharacterPerview p = Perview();
		ShopDatas shop = ShopDatas.GetInstance();
		p.Init("CHAR2", 1, "RIDE2", 2, 1, shop.GetPetData("PET1"), shop.GetPetData("PET7"), "rune_1");
		p.RefreshDisplay();
		// One frame runs so per-frame work has happened before the asserts.
		Engine.Frame();
		Assert.Equal("CHAR2", Library(p.displayPlayer.ani));
		Assert.Equal("boarding", p.displayPlayer.ani.CurrentClip.name);
		Assert.Equal(20f, p.displayPlayer.ani.GetFPS());
		Assert.True(p.displayPlayer.deco0.gameObject.activeSelf);
		Assert.Equal("RIDE2", Library(p.displayVehicle.ani));
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(p.displayVehicle.decos, d => d.gameObject.activeSelf));
		Assert.True(p.displayVehicle.wing.gameObject.activeSelf);
		Assert.True(p.displayVehicle.decowing.gameObject.activeSelf);
		Assert.Equal("PET1", Library(p.displayPetLand.ani));
		Assert.Equal("PET7", Library(p.displayPetSky.ani));
		Assert.True(p.displayPetSky.animation.isPlaying);
		Assert.Equal("rune_1", p.pnlRuneStone.spriteName);
		Assert.True(p.pnlRuneStoneBack.gameObject.activeSelf);

		// The FPS of the player and of a vehicle deco is forced to 5. After one more frame the
		// test expects both back at 20, so the preview resets the speed every frame.
		p.displayPlayer.ani.SetFPS(5f);
		p.displayVehicle.decos[0].ani.SetFPS(5f);
		Engine.Frame();
		Assert.Equal(20f, p.displayPlayer.ani.GetFPS());
		Assert.Equal(20f, p.displayVehicle.decos[0].ani.GetFPS());
	}

	[Fact]
	public void UnofferedCharacterAndRideFallBackAndTheSecondPetTakesTheSharedSlot()
	{
		CharacterPerview p = Perview();
		ShopDatas shop = ShopDatas.GetInstance();
		// CHAR9 and RIDE9 are expected to be unknown. The player falls back to CHAR1 with its run
		// clip and deco, and the vehicle hides. PET3, given as the second pet, is expected in the
		// land slot while the sky slot is hidden. The empty rune code hides the rune sprite.
		p.Init("CHAR9", 1, "RIDE9", 3, 1, shop.GetPetData("PET1"), shop.GetPetData("PET3"), string.Empty);
		p.RefreshDisplay();
		Assert.Equal("CHAR1", Library(p.displayPlayer.ani));
		Assert.Equal("run", p.displayPlayer.ani.CurrentClip.name);
		Assert.Equal(20f, p.displayPlayer.ani.GetFPS());
		Assert.Equal("CHAR1_deco0", Library(p.displayPlayer.deco0.ani));
		Assert.False(p.displayVehicle.gameObject.activeSelf);
		Assert.False(p.displayPetSky.gameObject.activeSelf);
		Assert.Equal("PET3", Library(p.displayPetLand.ani));
		Assert.False(p.pnlRuneStone.gameObject.activeSelf);
	}
}
