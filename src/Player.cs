using UnityEngine;

/// <summary>
/// The runner's sprite and deco; on a ride it sits higher by the ride's margin.
/// </summary>
public class Player : MonoBehaviour {
	
	public tk2dAnimatedSprite ani;
	public DecoSprite deco0;
	
	private float vehicleMarginY;
	
	public void SetVehiclePositions(string vehicle) {
		vehicleMarginY = string.IsNullOrEmpty(vehicle) ? 0f : 30f;
	}
	
	public void UpdateVehicleMarginPos() {
		Vector3 pos = ani.transform.localPosition;
		ani.transform.localPosition = new Vector3(pos.x, vehicleMarginY, pos.z);
	}
}
