using UnityEngine;

/// <summary>
/// A part drawn over a runner or a ride: a deco or a wing.
/// </summary>
public class DecoSprite : MonoBehaviour {
	public tk2dAnimatedSprite ani;
}
