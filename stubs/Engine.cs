// Plain stand-in for the Unity engine's player loop, time, input, storage and scenes, not the engine itself.
// The host (the example or a test) builds scenes in code, registers them and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's handle on the frame loop.</summary>
	public static class Engine
	{
		/// <summary>
		/// Each frame advances by this fixed step, 1/60 s unless the host changes it, where Unity's
		/// deltaTime follows the real frame length.
		/// </summary>
		public static float step = 1f / 60f;
		internal static int frame;
		internal static bool quit;
		public static int exceptions;
		internal static double realtime, scaledTime;
		internal static int loading;
		static bool endOfFramePass;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>(), pending = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		/// <summary>Forgets every object, timer and setting, and reloads PlayerPrefs from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); pending.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			frame = 0; quit = false; exceptions = 0; realtime = scaledTime = 0; loading = 0;
			Time.timeScale = 1f; Time.deltaTime = 0f;
			Input.Reset();
			SceneManager.Reset();
			PlayerPrefs.Load();
		}

		/// <summary>Makes objects as a scene file would: nothing runs until the whole build is done.</summary>
		internal static void Build(Action build)
		{
			int first = objects.Count;
			loading++;
			try { build(); } finally { loading--; }
			if (loading == 0)
				foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
					if (go.transform.parent == null) Refresh(go);
		}

		/// <summary>Takes an object out of the scene: it never runs and is only cloned.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		public static void Run(float seconds)
		{
			double end = realtime + seconds - step / 2;
			while (realtime < end && !quit) Frame();
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			double end = realtime + maxSeconds;
			while (!done())
			{
				if (realtime >= end || quit) return false;
				Frame();
			}
			return true;
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			scaledTime += Time.deltaTime;
			realtime += step;
			Input.BeginFrame();
			SceneManager.Advance();
			foreach (Behaviour b in pending.ToArray()) StartIfNeeded(b);
			pending.RemoveAll(b => b.started || b.destroyed);
			Behaviour[] all = behaviours.ToArray();
			if (Time.timeScale > 0f)
			{
				// FixedUpdate and the trigger pass run exactly once per frame here; Unity runs
				// them on their own fixed timestep, which can be zero or several times in one
				// frame.
				Each(all, "FixedUpdate");
				Physics2D.Step();
			}
			Each(all, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in all) Camera.CheckVisibility(b);
			endOfFramePass = true;
			RunCoroutines();
			endOfFramePass = false;
			// OnGUI is called once per frame here, whereas Unity calls it once per GUI event,
			// often several times a frame.
			Each(all, "OnGUI");
			RunDestroys();
			behaviours.RemoveAll(b => b.destroyed);
		}

		// Calls a per-frame message on every started script that has it
		static void Each(Behaviour[] all, string message)
		{
			foreach (Behaviour b in all)
				if (b.live && b.started && !b.destroyed && Find(b.GetType(), message, 0) != null) Send(b, message);
		}

		static bool StartIfNeeded(Behaviour b)
		{
			if (b.destroyed || !b.live) return false;
			if (!b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
			return !b.destroyed;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (!go.destroyed && !go.transform.root.gameObject.prefab) yield return go;
			}
		}

		internal static void Wake(GameObject go) { if (loading == 0) Refresh(go); }

		internal static void Refresh(GameObject go)
		{
			if (loading > 0 || go.destroyed || go.transform.root.gameObject.prefab) return;
			foreach (Component c in go.components.ToArray()) if (c is Behaviour b) Refresh(b);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Refresh(Behaviour b)
		{
			if (loading > 0 || b.destroyed || b.gameObject.transform.root.gameObject.prefab) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				behaviours.Add(b);
				pending.Add(b);
				Send(b, "Awake");
				if (b.destroyed) return;
				active = b.gameObject.activeInHierarchy;
			}
			bool want = active && b.enabled;
			if (want != b.live)
			{
				b.live = want;
				Send(b, want ? "OnEnable" : "OnDisable");
			}
			if (!active) coroutines.RemoveAll(c => c.owner == b);
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static bool Has(Component c, string name, int args = 0) { return Find(c.GetType(), name, args) != null; }

		/// <summary>Calls a message on one script, as Unity does: found by name, public or not; errors are logged.</summary>
		internal static void Send(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null || c.destroyed) return;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		/// <summary>Sends a message to every script on an object.</summary>
		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !go.destroyed) Send(c, name, args);
		}

		internal static void LogException(Exception e)
		{
			exceptions++;
			Console.Error.WriteLine("Exception: " + e);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = scaledTime + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.due > scaledTime + 1e-6 || !invokes.Contains(i)) continue;
				if (i.rate < 0f) invokes.Remove(i);
				else i.due = scaledTime + Math.Max(i.rate, step);
				Send(i.owner, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Resume(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				co.done = true;
				LogException(e);
				return;
			}
			co.wait = co.routine.Current;
			co.yieldFrame = frame;
			co.endFrame = endOfFramePass ? frame + 1 : frame;
			if (co.wait is WaitForSeconds w) co.until = scaledTime + w.seconds - 1e-6;
		}

		static bool Ready(Coroutine co)
		{
			object wait = co.wait;
			if (wait is WaitForEndOfFrame) return endOfFramePass && frame >= co.endFrame;
			if (endOfFramePass || frame <= co.yieldFrame) return false;
			if (wait is WaitForSeconds) return scaledTime >= co.until;
			if (wait is CustomYieldInstruction custom) return !custom.keepWaiting;
			if (wait is AsyncOperation op) return op.isDone;
			if (wait is Coroutine other) return other.done;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (!coroutines.Contains(co) || !Ready(co)) continue;
				Resume(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, scaledTime + delay - 1e-6));
		}

		static void RunDestroys()
		{
			foreach (var pair in doomed.ToArray())
				if (pair.Value <= scaledTime)
				{
					doomed.Remove(pair);
					DestroyNow(pair.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Disable(go);
				MarkDestroyed(go);
				go.transform.Detach();
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.live) { b.live = false; Send(b, "OnDisable"); }
			foreach (Transform child in go.transform.children.ToArray()) Disable(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			doomed.RemoveAll(p => p.Key.destroyed);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.scaledTime; } }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int yieldFrame, endFrame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly double until;
		/// <summary>
		/// Real time in this stub is the frame count times step, not the wall clock Unity uses.
		/// </summary>
		public WaitForSecondsRealtime(float time) { until = Engine.realtime + time - 1e-6; }
		public override bool keepWaiting { get { return Engine.realtime < until; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

	/// <summary>The host sets what the player does for the next frame: a key press, the pointer and its button.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool held, wasHeld, clicked;
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// Always Portrait in this stub; Unity reports the device's sensor.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Portrait; } }

		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetMouseButton(bool isHeld) { held = isHeld; }

		internal static void Reset()
		{
			pressed.Clear(); down.Clear();
			held = wasHeld = clicked = false;
			mousePosition = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
			clicked = held && !wasHeld;
			wasHeld = held;
		}

		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? clicked : down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 720 by 1280 here, and setting orientation changes neither;
		/// Unity reports the real window.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class Application
	{
		/// <summary>
		/// Only stops the host's frame loop; Unity closes the player, is ignored in the editor, and
		/// saves PlayerPrefs on quit, which this stub does not.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	/// <summary>No assets ship with the scripts, so every folder is empty.</summary>
	public static class Resources
	{
		/// <summary>
		/// Always returns an empty array in this stub; Unity returns the assets found in the named
		/// Resources folder.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
	}

	/// <summary>Key-value storage kept in the file that PLAYERPREFS_FILE names (a default in the temp folder otherwise).</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Only int and float values are kept, saved as key, type letter and value on tab-separated
		/// lines; unlike Unity, strings cannot be stored.
		/// </summary>
		static Dictionary<string, object> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Path.GetTempPath(), "playerprefs.txt"); }
		}

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[1] == "f") values[p[0]] = float.Parse(p[2], CultureInfo.InvariantCulture);
				else values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "\t" + (pair.Value is float ? "f" : "i") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>Scenes are registered by the host with a builder that makes their objects in code.</summary>
	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string active;
		static string loadingName;
		static AsyncOperation pending;
		static int pendingFrames;

		public static int sceneCountInBuildSettings { get { return scenes.Count; } }

		public static void Register(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static void Reset() { scenes.Clear(); active = null; pending = null; }

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		/// <summary>Unloads the current scene at once and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			// Unlike Unity, where LoadScene completes in the next frame, the old scene is torn
			// down and the new one built before this call returns.
			Action build = scenes.Find(s => s.Key == name).Value;
			if (build == null) throw new ArgumentException("Scene '" + name + "' is not registered");
			Engine.UnloadScene();
			active = name;
			Engine.Build(build);
		}

		/// <summary>Loads over a few frames; progress stops at 0.9 until the scene is built.</summary>
		public static AsyncOperation LoadSceneAsync(string name)
		{
			if (scenes.Find(s => s.Key == name).Value == null) throw new ArgumentException("Scene '" + name + "' is not registered");
			pending = new AsyncOperation();
			loadingName = name;
			pendingFrames = 0;
			return pending;
		}

		internal static void Advance()
		{
			if (pending == null) return;
			pendingFrames++;
			pending.progress = Math.Min(0.9f, pendingFrames * 0.3f);
			// Progress goes 0.3, 0.6 and 0.9 over the first three frames, and the scene is built
			// on the fourth, when isDone turns true; Unity's timing follows the real load, and
			// allowSceneActivation is not offered here.
			if (pendingFrames < 4) return;
			AsyncOperation op = pending;
			pending = null;
			LoadScene(loadingName);
			op.progress = 1f;
			op.isDone = true;
		}
	}
}
