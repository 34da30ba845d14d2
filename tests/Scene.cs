using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene's objects as the editor would, after a fresh start of the player.</summary>
public abstract class Scene
{
	protected Scene()
	{
		Engine.Reset();
		// The game's singletons go with the old start.
		foreach (Type t in typeof(LoadScene).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
	}

	protected static T Add<T>(string name, Component parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	protected static void Click(Component c) { Engine.Click(c.gameObject); }
}

/// <summary>An owner that calls a part each frame, as the game's own scripts do.</summary>
public class Owner : MonoBehaviour
{
	public Action update;
	void Update() { update(); }
}
