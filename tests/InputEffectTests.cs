/*
 * Checks three things, each run through Engine's frames: the gesture MouseTracker reports after a
 * press and a move, the path BonusParticle takes to its icon and then off screen, and the size
 * AdvertisementImageDownLoader takes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputEffectTests : Scene
{
	/// <summary>Presses at (100, 100), moves by (dx, dy) and returns what each frame reported.</summary>
	private static List<string> Swipe(float dx, float dy)
	{
		MouseTracker tracker = Add<MouseTracker>("tracker");
		List<string> reports = new List<string>();
		// An Owner's update delegate polls the tracker each frame, calling TrackMouse before the
		// checks; the chain of checks reports at most one gesture a frame, and where several could
		// hold, the first in the chain wins.
		tracker.gameObject.AddComponent<Owner>().update = () =>
		{
			tracker.TrackMouse();
			string report = tracker.IsDirRight() ? "RIGHT" : tracker.IsDirLeft() ? "LEFT" : tracker.IsDirUp() ? "UP" : tracker.IsDirDown() ? "DOWN" : tracker.IsJustPush() ? "TAP" : null;
			// The time is printed to two decimals so the expected strings match despite float
			// drift in the summed frame times.
			if (report != null) reports.Add(report + "@" + Time.time.ToString("F2"));
		};
		// The press lands in its own frame before the pointer moves, so the tracker sees a press
		// and then a drag, not both at once.
		Engine.Pointer(100f, 100f, true);
		Engine.Frame();
		Engine.Pointer(100f + dx, 100f + dy);
		Engine.Run(0.5f);
		return reports;
	}

	[Theory]
	[InlineData(100f, 40f, "RIGHT")]
	[InlineData(-100f, 0f, "LEFT")]
	[InlineData(0f, 100f, "UP")]
	[InlineData(60f, -100f, "DOWN")]
	[InlineData(50f, 45f, "TAP")]
	public void OneFrameOfSwipeOrTapAfterThePress(float dx, float dy, string gesture)
	{
		// The press is at 0.02 s; the first frame more than 0.06 s after it is at 0.10 s.
		Assert.Equal(new[] { gesture + "@0.10" }, Swipe(dx, dy));
	}

	[Fact]
	public void BonusParticleHomesOnTheIconThenParks()
	{
		BonusParticle particle = Add<BonusParticle>("particle");
		particle.trailRenderer = particle.gameObject.AddComponent<TrailRenderer>();
		particle.gameObject.AddComponent<Owner>().update = particle.UpdateEffect;
		particle.StartEffect(100f, 300f, 0.1f);
		Engine.Frame();
		Assert.Equal(100f, particle.transform.localPosition.x);
		while (particle.isBonusEffect && Time.time < 5f) Engine.Frame();
		Assert.False(particle.isBonusEffect);
		Assert.Equal(150f, particle.transform.localPosition.x);
		Assert.Equal(670f, particle.transform.localPosition.y);
		// Once the homing ends, it takes under 0.3 s more for the particle to park off screen with
		// its trail cleared.
		Engine.Run(0.3f);
		Assert.Equal(-1000f, particle.transform.localPosition.x);
		Assert.Equal(-1000f, particle.transform.localPosition.y);
		Assert.Equal(0f, particle.trailRenderer.time);
	}

	[Fact]
	public void AdvertisementImageTakesTheSizeGiven()
	{
		AdvertisementImageDownLoader image = Add<AdvertisementImageDownLoader>("ad");
		// Adding the downloader alone is enough to give it a UITexture; none is added by hand.
		Assert.NotNull(image.GetComponent<UITexture>());
		image.SetSize(320f, 50f);
		Engine.Frame();
		Assert.Equal(320f, image.transform.localScale.x);
		Assert.Equal(50f, image.transform.localScale.y);
	}
}
