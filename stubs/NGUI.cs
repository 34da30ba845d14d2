// Stand-in for the NGUI plug-in: the widgets' called members only, holding the values the
// scripts set. Engine.Click delivers clicks as NGUI's UICamera would.
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text = string.Empty;
	/// <summary>The printed size in units of the font size: one unit a character.</summary>
	public Vector2 relativeSize { get { return new Vector2(text.Length, 1f); } }
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	/// <summary>The atlas is missing, so the sprite keeps its size.</summary>
	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget { }

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}

public class UIInput : MonoBehaviour
{
	public string text = string.Empty;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener ?? go.AddComponent<UIEventListener>();
	}
}
