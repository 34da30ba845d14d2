// Stand-in for the Unity engine's player loop and for the host's input (Unity's and NGUI's
// event dispatch): one call to Frame runs one frame, Click, PressKey and Pointer deliver input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int steppedAt;
		}

		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<(float time, MonoBehaviour owner, string name)> invokes = new List<(float, MonoBehaviour, string)>();
		private static int frameCount;

		internal static void Register(MonoBehaviour m)
		{
			behaviours.Add(m);
			Send(m, "Awake");
		}

		/// <summary>Calls a Unity message (Awake, Start, Update...) the behaviour declares, at any level of its class.</summary>
		private static void Send(MonoBehaviour m, string message)
		{
			for (Type t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method == null) continue;
				try { method.Invoke(m, null); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}

		internal static void Invoke(MonoBehaviour m, string methodName, float time)
		{
			invokes.Add((Time.time + time, m, methodName));
		}

		internal static void CancelInvoke(MonoBehaviour m, string methodName)
		{
			invokes.RemoveAll(i => i.owner == m && i.name == methodName);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator body)
		{
			Routine r = new Routine { owner = m, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		private static void Step(Routine r)
		{
			r.steppedAt = frameCount;
			if (!r.body.MoveNext()) routines.Remove(r);
		}

		private static bool Live(MonoBehaviour m) { return m.enabled && m.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = behaviours.FindAll(Live);
			foreach (MonoBehaviour m in live)
			{
				if (m.started) continue;
				m.started = true;
				Send(m, "Start");
			}
			foreach (MonoBehaviour m in live) Send(m, "FixedUpdate");
			foreach (MonoBehaviour m in live) Send(m, "Update");
			foreach (AsyncOperation op in Application.loading.ToArray())
			{
				op.Step();
				if (op.isDone) Application.loading.Remove(op);
			}
			foreach (var due in invokes.FindAll(i => i.time <= Time.time + 0.0001f))
			{
				invokes.Remove(due);
				Send(due.owner, due.name);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.steppedAt == frameCount) continue;
				YieldInstruction wait = r.body.Current as YieldInstruction;
				if (wait == null || !wait.keepWaiting) Step(r);
			}
			Input.mouseDown = false;
			Input.keysDown.Clear();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f) Frame();
		}

		/// <summary>A click as NGUI delivers it: never to a hidden object or a disabled UIButton; a UICheckbox flips before the listeners run.</summary>
		public static void Click(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) return;
			UICheckbox checkbox = go.GetComponent<UICheckbox>();
			if (checkbox != null) checkbox.isChecked = !checkbox.isChecked;
			UIEventListener listener = go.GetComponent<UIEventListener>();
			if (listener != null && listener.onClick != null) listener.onClick(go);
		}

		/// <summary>A key pressed down in the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

		/// <summary>Moves the pointer; with press, the left button goes down in the next frame.</summary>
		public static void Pointer(float x, float y, bool press = false)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.mouseDown |= press;
		}

		/// <summary>Drops every object, routine and saved preference, as a new start of the player.</summary>
		public static void Reset()
		{
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			Application.loading.Clear();
			Application.loadedLevelName = string.Empty;
			Application.isQuitting = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			AndroidJavaObject.calls.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0f;
		}
	}
}
