// Stand-in for the Unity engine: the player loop (scene, frame step, messages), Time, Application, QualitySettings and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Stand-in extra: what the Unity player does, for the host and the tests.</summary>
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static long frame;
		internal static string pendingLoad;
		internal static Touch[] touches = new Touch[0];
		static Touch[] nextTouches = new Touch[0];
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The host's function that builds the scene of that name.</summary>
		public static Action<string> SceneBuilder;
		public static string SceneName;
		public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }
		/// <summary>Every exception a message or coroutine threw (logged and skipped, as Unity does); tests read it.</summary>
		public static List<Exception> Errors = new List<Exception>();

		internal static void LogError(Exception e) { Errors.Add(e); Console.Error.WriteLine(e); }

		/// <summary>Destroys every scene object, then builds the named scene at once.</summary>
		public static void LoadScene(string name)
		{
			foreach (var r in roots.ToList()) r.DestroyTree(true);
			coroutines.Clear();
			pendingLoad = null;
			SceneName = name;
			if (SceneBuilder != null) SceneBuilder(name);
		}

		/// <summary>The touches the next frame sees (that frame only).</summary>
		public static void SetTouches(params Touch[] touches) { nextTouches = touches ?? new Touch[0]; }

		/// <summary>One frame: Start (once), Update, coroutines, LateUpdate on active objects, then a pending LoadLevel.</summary>
		public static void Step()
		{
			WWW.WaitInFlight();
			frame++;
			Time.time += Time.deltaTime * Time.timeScale;
			Time.realtimeSinceStartup += Time.deltaTime;
			touches = nextTouches;
			nextTouches = new Touch[0];
			var list = Behaviours();
			foreach (var b in list)
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				if (Invoke(b, "Start", new object[0]) is IEnumerator e) b.StartCoroutine(e);
			}
			foreach (var b in list) if (b.started && Runs(b)) Invoke(b, "Update", new object[0]);
			for (int i = 0; i < coroutines.Count; i++)
			{
				var c = coroutines[i];
				if (!c.Alive) c.done = true;
				else if (!c.waiting && c.resumeFrame <= frame) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var b in Behaviours()) if (b.started && Runs(b)) Invoke(b, "LateUpdate", new object[0]);
			touches = new Touch[0];
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

		/// <summary>Steps round(seconds / Time.deltaTime) frames.</summary>
		public static void Wait(float seconds) { Step((int)Math.Round(seconds / Time.deltaTime)); }

		/// <summary>Lets the clock run with no frames (the app suspended): only Time.realtimeSinceStartup advances.</summary>
		public static void Sleep(float seconds) { Time.realtimeSinceStartup += seconds; }

		/// <summary>Calls that method on every behaviour of every scene object that defines it.</summary>
		public static void Broadcast(string method, params object[] args)
		{
			var all = new List<MonoBehaviour>();
			foreach (var r in roots.ToList()) Collect(r, all, false);
			foreach (var b in all) if (!b.destroyed) Invoke(b, method, args ?? new object[0]);
		}

		/// <summary>Clears the scene, its coroutines, a pending load, touches and time (for tests).</summary>
		public static void Reset()
		{
			foreach (var r in roots.ToList()) r.DestroyTree(true);
			roots.Clear();
			coroutines.Clear();
			pendingLoad = null;
			SceneName = null;
			touches = nextTouches = new Touch[0];
			frame = 0;
			Errors.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.deltaTime = 1f / 60;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (var r in roots.ToList()) Collect(r, all, true);
			return all;
		}

		static void Collect(GameObject go, List<MonoBehaviour> all, bool activeOnly)
		{
			if (activeOnly && !go.activeSelf) return;
			all.AddRange(go.components.OfType<MonoBehaviour>());
			foreach (var ch in go.transform.children) Collect(ch.gameObject, all, activeOnly);
		}

		/// <summary>Active scene objects, depth first in creation order.</summary>
		internal static IEnumerable<GameObject> ActiveObjects()
		{
			var stack = new Stack<GameObject>();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
			while (stack.Count > 0)
			{
				var go = stack.Pop();
				if (!go.activeSelf) continue;
				yield return go;
				var ch = go.transform.children;
				for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i].gameObject);
			}
		}

		/// <summary>Calls a message method (public or not) with those arguments, or without any when it takes none;
		/// an exception is logged as Unity does.</summary>
		internal static object Invoke(object target, string name, object[] args)
		{
			var m = Method(target.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = Method(target.GetType(), name, 0); args = new object[0]; }
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogError(e.InnerException); return null; }
		}

		static MethodInfo Method(Type type, string name, int argc)
		{
			if (methods.TryGetValue((type, name, argc), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[(type, name, argc)] = m;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; set; } = 1f / 60;
		public static float time { get; internal set; }
		/// <summary>Game time here (deterministic).</summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		/// <summary>Replaces the scene at the end of the frame with the host's scene of that name.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
	}
}
