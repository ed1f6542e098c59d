// Stand-in for the Unity engine's runtime: the loaded scene's objects and the frame loop that
// calls the scripts (Awake, Start, FixedUpdate, Update, invokes, animation, LateUpdate), with
// deferred Destroy and LoadLevel. The player stand-in (stubs/Player) builds scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class PendingInvoke
		{
			public MonoBehaviour behaviour;
			public string method;
			public float time;
			public float repeat;
			public bool cancelled;
		}

		internal static List<GameObject> objects = new List<GameObject>();

		private static List<PendingInvoke> invokes = new List<PendingInvoke>();

		private static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		private static string pendingLevel;

		private static float fixedTime;

		/// <summary>
		/// Builds the named scene's objects; false when there is no such scene.
		/// </summary>
		public static Func<string, bool> sceneBuilder;

		public static event Action fixedStep;

		public static event Action updateStep;

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			fixedTime = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Application.targetFrameRate = 50;
			Input.Clear();
		}

		/// <summary>
		/// Takes an object and its children out of the scene, as a prefab that Instantiate copies.
		/// </summary>
		public static void MakePrefab(GameObject obj)
		{
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children)
			{
				MakePrefab(child.gameObject);
			}
		}

		public static List<GameObject> Objects()
		{
			return new List<GameObject>(objects);
		}

		public static void LoadNow(string level)
		{
			foreach (GameObject obj in objects.ToArray())
			{
				obj.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			Application.loadedLevelName = level;
			Console.WriteLine("[scene] " + level);
			if (!sceneBuilder(level))
			{
				Console.WriteLine("[error] no scene " + level);
			}
			AwakeAll();
			DestroyDue();
		}

		internal static void LoadLater(string level)
		{
			pendingLevel = level;
		}

		internal static void AwakeAll()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
		}

		public static void Frame()
		{
			Input.NextFrame();
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 1f / Application.targetFrameRate;
			AwakeAll();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.enabled && !behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= 0.0199f)
			{
				fixedTime -= 0.02f;
				CallAll("FixedUpdate");
				if (fixedStep != null)
				{
					fixedStep();
				}
			}
			CallAll("Update");
			if (updateStep != null)
			{
				updateStep();
			}
			RunInvokes();
			foreach (GameObject obj in objects.ToArray())
			{
				Animation anim = obj.GetComponent<Animation>();
				if (anim != null && obj.active)
				{
					anim.Advance(Time.deltaTime);
				}
			}
			CallAll("LateUpdate");
			DestroyDue();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		/// <summary>
		/// Carries out the destroys that are due, so nothing a frame or an Awake destroyed is touched again.
		/// </summary>
		private static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> entry in destroys.ToArray())
			{
				if (entry.Value <= Time.time)
				{
					destroys.Remove(entry);
					if (!entry.Key.destroyed)
					{
						entry.Key.DestroyNow();
					}
				}
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject obj in objects.ToArray())
			{
				if (obj.active)
				{
					foreach (Component component in obj.components)
					{
						if (component is MonoBehaviour)
						{
							found.Add((MonoBehaviour)component);
						}
					}
				}
			}
			return found;
		}

		private static void CallAll(string method)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.enabled && behaviour.started && !behaviour.destroyed && behaviour.gameObject.active)
				{
					Call(behaviour, method);
				}
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones too; an exception is printed and the frame
		/// goes on, as in the engine.
		/// </summary>
		public static void Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (info != null)
				{
					try
					{
						info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : args);
					}
					catch (TargetInvocationException e)
					{
						Console.WriteLine("[error] " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + method);
					}
					return;
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour behaviour, string method, float delay, float repeat)
		{
			invokes.Add(new PendingInvoke { behaviour = behaviour, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour behaviour, string method)
		{
			foreach (PendingInvoke pending in invokes)
			{
				if (pending.behaviour == behaviour && (method == null || pending.method == method))
				{
					pending.cancelled = true;
				}
			}
			invokes.RemoveAll(p => p.cancelled);
		}

		private static void RunInvokes()
		{
			PendingInvoke[] due = invokes.FindAll(p => p.time <= Time.time).ToArray();
			Array.Sort(due, (a, b) => a.time.CompareTo(b.time));
			foreach (PendingInvoke pending in due)
			{
				if (pending.cancelled)
				{
					continue;
				}
				if (pending.behaviour == null)
				{
					invokes.Remove(pending);
					continue;
				}
				if (pending.repeat > 0f)
				{
					pending.time += pending.repeat;
				}
				else
				{
					invokes.Remove(pending);
				}
				Call(pending.behaviour, pending.method);
			}
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
	}

	public static class Time
	{
		public static float time;

		public static float timeScale = 1f;

		public static float realtimeSinceStartup;

		public static float deltaTime
		{
			get { return timeScale / Application.targetFrameRate; }
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

		public static int targetFrameRate = 50;

		public static string loadedLevelName = "";

		public static void LoadLevel(string name)
		{
			Engine.LoadLater(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}
	}

	public static class Screen
	{
		public static int width = 800;

		public static int height = 480;

		public static bool fullScreen;
	}

	/// <summary>
	/// Keys by name (up, down, left, right, a, z, escape, mouse0); the player stand-in presses and
	/// lets go, and each takes effect at the start of the next frame.
	/// </summary>
	public static class Input
	{
		private static HashSet<string> held = new HashSet<string>();
		private static HashSet<string> down = new HashSet<string>();
		private static HashSet<string> up = new HashSet<string>();
		private static HashSet<string> nextDown = new HashSet<string>();
		private static HashSet<string> nextUp = new HashSet<string>();

		public static void Press(string key)
		{
			nextDown.Add(key);
		}

		public static void Release(string key)
		{
			nextUp.Add(key);
		}

		internal static void Clear()
		{
			held.Clear();
			nextDown.Clear();
			nextUp.Clear();
			NextFrame();
		}

		internal static void NextFrame()
		{
			down = nextDown;
			up = nextUp;
			nextDown = new HashSet<string>();
			nextUp = new HashSet<string>();
			held.UnionWith(down);
			held.ExceptWith(up);
		}

		public static bool GetKey(string key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyUp(string key)
		{
			return up.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key.ToString().ToLower());
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up.Contains("mouse" + button);
		}
	}

	/// <summary>
	/// Kept in a text file, one key and value a line; the path comes from the PLAYERPREFS_PATH
	/// environment variable, or playerprefs.txt in the working directory.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;

		private static string loadedPath;

		private static Dictionary<string, string> Values()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
			if (path != loadedPath)
			{
				loadedPath = path;
				values = new Dictionary<string, string>();
				if (System.IO.File.Exists(path))
				{
					foreach (string line in System.IO.File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						values[parts[0]] = parts[1];
					}
				}
			}
			return values;
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key)
		{
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> entry in values)
			{
				lines.Add(entry.Key + "\t" + entry.Value);
			}
			System.IO.File.WriteAllLines(loadedPath, lines);
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Loads from the Resources folder beside the build: a .png as a Texture2D, a .wav as an
		/// AudioClip named after the file; null when neither is there.
		/// </summary>
		public static Object Load(string path)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (System.IO.File.Exists(file + ".png"))
			{
				return new Texture2D { name = System.IO.Path.GetFileName(path), bytes = System.IO.File.ReadAllBytes(file + ".png") };
			}
			if (System.IO.File.Exists(file + ".wav"))
			{
				return new AudioClip { name = System.IO.Path.GetFileName(path) };
			}
			return null;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float value
		{
			get { return (float)random.NextDouble(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[log] error: " + message);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[vibrate]");
		}
	}
}
