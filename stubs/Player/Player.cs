// Stand-in for the engine's player program: loads the first scene, runs the engine stand-in's
// frames and reads one command a line from standard input (see README). The scenes are built in
// code by Scenes.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Player
{
	private static Dictionary<FieldInfo, object> firstStatics;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Run(line))
		{
		}
	}

	/// <summary>
	/// A fresh start of the game: its statics go back to their first values, and the boot scene
	/// loads and forwards to the menu.
	/// </summary>
	public static void Start()
	{
		if (firstStatics == null)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(MainMenu).Assembly.GetTypes())
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!field.IsLiteral && !field.IsInitOnly)
					{
						firstStatics[field] = field.GetValue(null);
					}
				}
			}
		}
		// Each field gets back the object it first held, not a new one, so an array such as
		// LevelsClass.achieveTexts keeps any element a run has changed, unlike a relaunched
		// player, which builds it anew.
		foreach (KeyValuePair<FieldInfo, object> entry in firstStatics)
		{
			entry.Key.SetValue(null, entry.Value);
		}
		Engine.Reset();
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadNow("Scene_00_Main");
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command; false when it is quit.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ');
		string arg = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "frames":
					for (int i = int.Parse(arg); i > 0; i--)
					{
						Engine.Frame();
					}
					break;
				case "tap":
					((UIButton)Find(arg, true).GetComponent("UIButton")).Tap();
					Engine.Frame();
					break;
				case "hold":
					Input.Press(arg);
					break;
				case "release":
					Input.Release(arg);
					break;
				case "press":
					Input.Press(arg);
					Engine.Frame();
					Input.Release(arg);
					Engine.Frame();
					break;
				case "enter":
				case "exit":
					// Only the first named object is sent OnTriggerEnter or OnTriggerExit here,
					// with the second one's collider; Unity's physics sends the message to the
					// scripts on both objects, and only when the colliders overlap.
					Find(words[1], true).SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(words[2], true).GetComponent<Collider>());
					Engine.Frame();
					break;
				case "snap":
					Find(words[1], true).GetComponent<UIScrollList>().SnapToItem(int.Parse(words[2]));
					break;
				case "get":
					Get(arg);
					break;
				case "pref":
					Console.WriteLine(arg + " = " + PlayerPrefs.GetString(arg));
					break;
				case "show":
					Show(Find(arg, false));
					break;
				case "quit":
					return false;
				case "":
					break;
				default:
					Console.WriteLine("[error] unknown command " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("[error] " + e.Message);
		}
		return true;
	}

	/// <summary>
	/// An object of the loaded scene by name, an active one first.
	/// </summary>
	private static GameObject Find(string name, bool mustBeActive)
	{
		GameObject found = GameObject.Find(name);
		if (found == null && !mustBeActive)
		{
			found = Engine.objects.Find(obj => obj.name == name);
		}
		if (found == null)
		{
			throw new Exception("no active object " + name);
		}
		return found;
	}

	private static void Get(string path)
	{
		int dot = path.LastIndexOf('.');
		string typeName = path.Substring(0, dot);
		string member = path.Substring(dot + 1);
		foreach (Assembly assembly in new Assembly[] { typeof(MainMenu).Assembly, typeof(Engine).Assembly })
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Name == typeName)
				{
					BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
					FieldInfo field = type.GetField(member, flags);
					object value = field != null ? field.GetValue(null) : type.GetProperty(member, flags).GetValue(null);
					Console.WriteLine(path + " = " + Format(value));
					return;
				}
			}
		}
		throw new Exception("no class in " + path);
	}

	private static void Show(GameObject obj)
	{
		Console.WriteLine(obj.name + ": active=" + obj.active + " position=" + obj.transform.position + " scale=" + obj.transform.localScale);
		foreach (Component component in obj.components)
		{
			if (component is Transform)
			{
				continue;
			}
			List<string> members = new List<string>();
			foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (member.DeclaringType == typeof(UnityEngine.Object) || member.DeclaringType == typeof(Component) || member.DeclaringType == typeof(MonoBehaviour))
				{
					continue;
				}
				if (member is FieldInfo)
				{
					members.Add(member.Name + "=" + Format(((FieldInfo)member).GetValue(component)));
				}
				else if (member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length == 0)
				{
					members.Add(member.Name + "=" + Format(((PropertyInfo)member).GetValue(component)));
				}
			}
			Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", members));
		}
	}

	private static string Format(object value)
	{
		if (value is UnityEngine.Object)
		{
			return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
		}
		if (value == null)
		{
			return "null";
		}
		if (value is string)
		{
			return (string)value;
		}
		if (value is float)
		{
			return ((float)value).ToString("0.###");
		}
		if (value is IEnumerable)
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)value)
			{
				items.Add(Format(item));
			}
			return "[" + string.Join(", ", items) + "]";
		}
		return value.ToString();
	}
}
