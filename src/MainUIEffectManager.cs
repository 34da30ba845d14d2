using UnityEngine;

/// <summary>
/// The lobby's effects; the snow is off at performance level 3.
/// </summary>
public class MainUIEffectManager : MonoBehaviour {
	
	public GameObject snowEffect;
	
	private static MainUIEffectManager instance = null;
	public static MainUIEffectManager GetInstance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
	}
	
	public void InitSnowRenderer() {
		snowEffect.SetActive(Options.staticPerformanceLevel != 3);
	}
}
