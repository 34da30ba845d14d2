/*
 * Sets up a ride's sprite and its parts. Init loads the ride's library, shows and loads the first
 * decoLevel decos, loads the wing when evolutionLevel is above 0, and loads the wing deco when
 * both levels are above 0. SetPreLoad hides all decos and clears both flags.
 */
using UnityEngine;

/// <summary>
/// A ride with up to three decos by its deco level, and wings once evolved.
/// </summary>
public class Vehicle : MonoBehaviour {
	
	public tk2dAnimatedSprite ani;
	public DecoSprite wing;
	public DecoSprite decowing;
	public DecoSprite[] decos = new DecoSprite[3];
	
	public bool isWing;
	public bool isWingDeco;
	
	public void SetPreLoad() {
		isWing = false;
		isWingDeco = false;
		for(int i = 0; i < decos.Length; i++) {
			decos[i].gameObject.SetActive(false);
		}
	}
	
	public void Init(string code, int decoLevel, int evolutionLevel) {
		ResourceManager.GetInstance().GetRunnerSprite(code, ani, false);
		for(int i = 0; i < decos.Length; i++) {
			decos[i].gameObject.SetActive(i < decoLevel);
			if(i < decoLevel) {
				ResourceManager.GetInstance().GetRunnerDecoSprite(code, i, decos[i].ani, false);
			}
		}
		isWing = evolutionLevel > 0;
		isWingDeco = isWing && decoLevel > 0;
		if(isWing) {
			// The wing and wing deco take deco indices 3 and 4, after the three decos; decoLevel 2
			// shows only decos 0 and 1.
			ResourceManager.GetInstance().GetRunnerDecoSprite(code, decos.Length, wing.ani, false);
		}
		if(isWingDeco) {
			ResourceManager.GetInstance().GetRunnerDecoSprite(code, decos.Length + 1, decowing.ani, false);
		}
	}
}
