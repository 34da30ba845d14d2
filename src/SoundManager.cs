using UnityEngine;

/// <summary>
/// The game's sound effects.
/// </summary>
public class SoundManager : MonoBehaviour {
	
	public SoundItem lotteryGet_superItem;
	
	private static SoundManager instance = null;
	public static SoundManager GetInstance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
}
