// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only the members the game's
// scripts call, doing their plain work so that the scripts run outside Unity. Engine.cs plays the
// engine's frame loop and the host's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class GameObject
	{
		public string name;
		private bool active = true;
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent(typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// The flag is all that changes: this stub calls no OnEnable or OnDisable on the object's
		/// scripts, which Unity does when an object is activated or deactivated.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Exists(r.type.IsInstanceOfType)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Engine.Register(m);
			return c;
		}

		public override string ToString() { return name + " (UnityEngine.GameObject)"; }
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Coroutine { }

	public class Transform : Component
	{
		/// <summary>
		/// A plain field here: setting it changes nothing else, while Unity's parent setter also
		/// keeps the world position by changing localPosition and links the child under its new
		/// parent.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z)); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary, for as long as the process runs; Unity's
		/// PlayerPrefs keep them on disk between runs.
		/// </summary>
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The machine name, shared by everything on one machine, where Unity gives an identifier
		/// for the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "runner-data")).FullName;
		public static string loadedLevelName = string.Empty;
		/// <summary>Set once Quit is called, for the host to see.</summary>
		public static bool isQuitting;
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation(levelName);
			loading.Add(op);
			return op;
		}

		/// <summary>
		/// Unlike Unity, where Quit closes the player, this stub only sets isQuitting and logs, and
		/// the program goes on.
		/// </summary>
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
	}

	public class YieldInstruction
	{
		internal virtual bool keepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		private readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
		internal override bool keepWaiting { get { return Time.time < until - 0.0001f; } }
	}

	/// <summary>A level load: progress climbs a tenth a frame to 0.9, then the level is loaded.</summary>
	public sealed class AsyncOperation : YieldInstruction
	{
		internal readonly string levelName;
		public float progress;
		public bool isDone;
		internal AsyncOperation(string levelName) { this.levelName = levelName; }
		internal override bool keepWaiting { get { return !isDone; } }

		internal void Step()
		{
			if (progress >= 0.89f)
			{
				progress = 1f;
				isDone = true;
				Application.loadedLevelName = levelName;
			}
			else
				progress = Math.Min(0.9f, progress + 0.1f);
		}
	}

	/// <summary>A real HTTP GET, running beside the frames.</summary>
	public sealed class WWW : YieldInstruction
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<string> task;
		private string fault;

		public WWW(string url) { task = Fetch(url); }

		private async Task<string> Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
				{
					fault = (int)response.StatusCode + " " + response.ReasonPhrase;
					return null;
				}
				return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			}
			catch (Exception e)
			{
				fault = e.Message;
				return null;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? fault : null; } }
		public string text { get { return isDone ? task.Result ?? string.Empty : string.Empty; } }
		internal override bool keepWaiting { get { return !isDone; } }
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No clip is played and nothing ends it, so isPlaying stays true for good, even with loop
		/// off; in Unity a source that is not looping stops when its clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AnimationClip
	{
		public string name;
		public float length;
		/// <summary>The objects the clip shows or hides when it plays, as its curves of their active state would.</summary>
		public readonly Dictionary<GameObject, bool> activeCurves = new Dictionary<GameObject, bool>();
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private AnimationClip playing;
		private float playedAt;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { return clips.TryGetValue(name, out AnimationClip c) ? c : null; }
		public bool isPlaying { get { return playing != null && Time.time < playedAt + playing.length; } }

		public bool Play() { return Start(clip); }
		public bool Play(string animation) { return Start(GetClip(animation)); }

		private bool Start(AnimationClip c)
		{
			if (c == null) return false;
			playing = c;
			playedAt = Time.time;
			foreach (KeyValuePair<GameObject, bool> curve in c.activeCurves) curve.Key.SetActive(curve.Value);
			return true;
		}
	}

	public class TrailRenderer : Component
	{
		public float time;
	}

	/// <summary>The Android side: prints each call it is handed; its billing never reports a purchase as paid.</summary>
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			// Unity's Call invokes the Java method; this stub only records the call in calls and
			// prints it.
			string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("[Android] " + call);
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
