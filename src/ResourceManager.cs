using UnityEngine;

/// <summary>
/// Loads the sprite libraries of runners, rides, pets and decos. The art is missing: a code this
/// build offers gets a blank library with the run and boarding clips, any other code none.
/// </summary>
public class ResourceManager {
	
	private static ResourceManager instance = null;
	public static ResourceManager GetInstance() {
		if(instance == null) {
			instance = new ResourceManager();
		}
		return instance;
	}
	
	private tk2dSpriteAnimation GetLibrary(string code) {
		ShopDatas shopDatas = ShopDatas.GetInstance();
		if(!shopDatas.charCodes.Contains(code) && !shopDatas.vehicleCodes.Contains(code) && shopDatas.GetPetData(code) == null) {
			return null;
		}
		tk2dSpriteAnimation library = new GameObject(code).AddComponent<tk2dSpriteAnimation>();
		library.clips = new tk2dSpriteAnimationClip[] {
			new tk2dSpriteAnimationClip { name = "run" },
			new tk2dSpriteAnimationClip { name = "boarding" }
		};
		return library;
	}
	
	public void GetRunnerSprite(string code, tk2dAnimatedSprite ani, string motion, bool isAsync) {
		ani.anim = GetLibrary(code);
		ani.Play(motion);
	}
	
	public void GetRunnerSprite(string code, tk2dAnimatedSprite ani, bool isAsync) {
		GetRunnerSprite(code, ani, "run", isAsync);
	}
	
	public void GetRunnerDecoSprite(string code, int index, tk2dAnimatedSprite ani, bool isAsync) {
		GetRunnerSprite(code, ani, "run", isAsync);
		if(ani.anim != null) {
			ani.anim.gameObject.name = code + "_deco" + index;
		}
	}
}
