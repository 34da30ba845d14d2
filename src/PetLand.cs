using UnityEngine;

/// <summary>
/// The slot of a pet that runs on the ground.
/// </summary>
public class PetLand : MonoBehaviour {
	
	public tk2dAnimatedSprite ani;
	
	public void ChangeAnimation(string code) {
		ResourceManager.GetInstance().GetRunnerSprite(code, ani, false);
	}
}
