// Stand-in for the 2D Toolkit plug-in (tk2d): an animated sprite plays the clips of its
// library by name; a clip the library lacks leaves CurrentClip null.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30f;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dAnimatedSprite : MonoBehaviour
{
	public tk2dSpriteAnimation anim;
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }
	public float clipTime;

	public void Play(string name, float clipStartTime)
	{
		CurrentClip = null;
		if (anim != null)
			foreach (tk2dSpriteAnimationClip clip in anim.clips)
				if (clip.name == name) CurrentClip = clip;
		clipTime = clipStartTime;
		Playing = CurrentClip != null;
	}

	public void Play(string name) { Play(name, 0f); }

	/// <summary>Plays the library's first clip from the given time.</summary>
	public void Play(float clipStartTime)
	{
		if (anim != null && anim.clips.Length > 0) Play(anim.clips[0].name, clipStartTime);
	}

	public void Stop() { Playing = false; }

	public void SetFPS(float fps)
	{
		if (CurrentClip != null) CurrentClip.fps = fps;
	}

	public float GetFPS() { return CurrentClip != null ? CurrentClip.fps : 0f; }
}
