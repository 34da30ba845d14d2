using UnityEngine;

/// <summary>
/// Base of the image downloaders; the advertisement image only scales itself.
/// </summary>
public class PhotoDownLoader : MonoBehaviour
{
}
