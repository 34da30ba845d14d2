/*
 * Reads and writes the sound and music volumes in PlayerPrefs, both defaulting to 1.0. The
 * performance level is also mirrored in a static field, loaded from PlayerPrefs (default 1) when
 * the first instance is created.
 */
using UnityEngine;

/// <summary>
/// Sound, music and performance settings, kept in PlayerPrefs.
/// </summary>
public class Options {
	
	public static int staticPerformanceLevel = 1;
	
	private static Options instance = null;
	public static Options GetInstance() {
		if(instance == null) {
			instance = new Options();
		}
		return instance;
	}
	
	private Options() {
		staticPerformanceLevel = PlayerPrefs.GetInt("PerformanceLevel", 1);
	}
	
	public float GetSoundVol() {
		return PlayerPrefs.GetFloat("SoundVol", 1.0f);
	}
	
	public void SetSoundVol(float vol) {
		PlayerPrefs.SetFloat("SoundVol", vol);
	}
	
	public float GetBGMVol() {
		return PlayerPrefs.GetFloat("BGMVol", 1.0f);
	}
	
	public void SetBGMVol(float vol) {
		PlayerPrefs.SetFloat("BGMVol", vol);
	}
	
	public void SetPerformanceLevel(int level) {
		// Setting the static copy as well lets readers such as MainUIEffectManager see the new
		// level at once.
		staticPerformanceLevel = level;
		PlayerPrefs.SetInt("PerformanceLevel", level);
	}
}
