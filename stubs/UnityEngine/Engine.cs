// A stand-in for the Unity engine, not Unity: the frame loop and scene loading that the host
// (example/) drives, and Time, Screen, Input, Application and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the stand-in: scenes are built by the host's builders, then run frame by frame.
	public static class Engine
	{
		public const float frameTime = 1f / 60f;
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static Action<string> onOpenURL = delegate { };
		public static Action<string> onSceneLoaded = delegate { };
		public static string loadedScene;
		public static bool quitRequested;
		internal static string pendingScene;
		internal static bool building, buildingPrefab;
		static float fixedTime;

		// replaces the scene by a new one built by its builder, keeping DontDestroyOnLoad objects
		public static void LoadScene(string scene)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroyOnLoad)
					Object.Destroy(go);
			building = true;
			scenes[scene]();
			building = false;
			loadedScene = scene;
			foreach (GameObject go in objects.ToArray())
				Awake(go);
			onSceneLoaded(scene);
		}

		// one frame: Start, fixed steps at 50 a second, Update, OnGUI; then a level change
		public static void Frame()
		{
			Time.time += frameTime;
			RunStarts();
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				Call("FixedUpdate");
			}
			Time.deltaTime = frameTime;
			Call("Update");
			// OnGUI runs once per frame in this stub, while Unity may call it several times a
			// frame, once per GUI event.
			Call("OnGUI");
			Input.EndFrame();
			if (pendingScene != null)
				LoadScene(pendingScene);
		}

		// a click on an object: OnMouseDown of its scripts; false when it has none
		public static bool Click(GameObject go)
		{
			RunStarts();
			bool clicked = false;
			foreach (MonoBehaviour b in Behaviours(go))
				clicked |= Invoke(b, "OnMouseDown");
			return clicked;
		}

		internal static void Awake(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go))
				if (!b.awoken)
				{
					b.awoken = true;
					Invoke(b, "Awake");
				}
		}

		static void RunStarts()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in Behaviours(go))
						if (!b.started && b.enabled)
						{
							b.started = true;
							Invoke(b, "Start");
						}
		}

		static void Call(string method)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (MonoBehaviour b in Behaviours(go))
						if (b.enabled && b.started)
							Invoke(b, method);
		}

		static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
				if (c is MonoBehaviour)
					list.Add((MonoBehaviour)c);
			return list;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static bool Invoke(MonoBehaviour b, string method)
		{
			MethodInfo m;
			string key = b.GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null)
				return false;
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// makes a prefab's template: its builder runs again for each Instantiate
		internal static GameObject LoadPrefab(string path)
		{
			Func<GameObject> builder;
			if (!prefabs.TryGetValue(path, out builder))
				return null;
			buildingPrefab = true;
			GameObject template = builder();
			buildingPrefab = false;
			template.prefabBuilder = builder;
			return template;
		}

		// a fresh start for a new run: no objects, time 0
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Object.Destroy(go);
			pendingScene = null;
			quitRequested = false;
			Time.time = 0;
			fixedTime = 0;
			Input.EndFrame();
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = Engine.frameTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum SleepTimeout { NeverSleep = -1 }

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 960 by 640 in this stub, while Unity reports the real screen or
		/// window size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static SleepTimeout sleepTimeout;
	}

	public enum KeyCode { None, Escape, G }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> buttons = new HashSet<string>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static List<Touch> frameTouches = new List<Touch>();

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// In this stub GetKey is true only in the frame of the press, just like GetKeyDown, while
		/// Unity keeps GetKey true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static Touch[] touches { get { return frameTouches.ToArray(); } }

		// the host's typed input: axes and buttons stay set, a key is down and a touch lasts for one frame
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetButton(string buttonName, bool down) { if (down) buttons.Add(buttonName); else buttons.Remove(buttonName); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void AddTouch(Vector2 position, TouchPhase phase) { frameTouches.Add(new Touch { position = position, phase = phase }); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			frameTouches.Clear();
		}
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WebGLPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate;

		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void OpenURL(string url) { Engine.onOpenURL(url); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	// kept in a file: PLAYERPREFS_PATH names it (PlayerPrefs.txt in the working folder by default)
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								prefs[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return prefs;
			}
		}

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			// Every set writes the whole file at once in this stub, while Unity keeps sets in
			// memory until Save is called or the application quits.
			Save();
		}

		static string Get(string key) { string v; return Prefs.TryGetValue(key, out v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			Save();
		}

		// also makes the next read come from the file again, as on a new start
		public static void Reload() { prefs = null; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Prefs)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
