/*
 * Applies the width and height passed to SetSize as this object's local scale on every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class AdvertisementImageDownLoader : PhotoDownLoader
{
	private float _sizeW;
	private float _sizeH;

	public void SetSize(float w, float h)
	{
		_sizeW = w;
		_sizeH = h;
	}

	void Update()
	{
		transform.localScale = new Vector3(_sizeW, _sizeH, 1f);
	}
}
