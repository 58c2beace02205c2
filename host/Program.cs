using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It registers the scenes and prefabs, points the settings, loads
/// the first scene and then reads the player's taps as typed commands until its input ends:
/// wait S, frames N, call Type Method [args], tap Name, key KeyCode, gui Label, show [Name], quit.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Startup.Init();
		Engine.LoadLevelNow(args.Length > 0 ? args[0] : "NewFrontEnd");
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
		PlayerPrefs.Save();
		return 0;
	}

	public static void Command(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "frames":
				Engine.Frames(int.Parse(words[1]));
				break;
			case "call":
				Call(words[1], words[2], words[3..]);
				Engine.Frame();
				break;
			case "tap":
				Tap(Find(rest, false) ?? throw new ArgumentException("no active object " + rest));
				Engine.Frame();
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Engine.Frame();
				break;
			case "gui":
				GUILayout.Click(rest);
				Engine.Frame();
				break;
			case "show":
				Console.Write(Show(rest));
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	/// <summary>NGUI's touch on an object: OnPress(true), OnPress(false), then OnClick.</summary>
	public static void Tap(GameObject go)
	{
		go.SendMessage("OnPress", true);
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
	}

	/// <summary>A button's onClick: the method of the scene's component of that type, with its arguments.</summary>
	public static object Call(string typeName, string method, params string[] args)
	{
		MonoBehaviour target = null;
		foreach (GameObject go in AllObjects())
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if (mb.GetType().Name == typeName && (target == null || (!target.gameObject.activeInHierarchy && go.activeInHierarchy)))
					target = mb;
		if (target == null)
			throw new ArgumentException("no component " + typeName + " in the scene");
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != method || ps.Length != args.Length)
				continue;
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = Convert(args[i], ps[i].ParameterType);
			object result = m.Invoke(target, values);
			if (result is IEnumerator routine)
				target.StartCoroutine(routine);
			return result;
		}
		throw new ArgumentException(typeName + " has no method " + method + " of " + args.Length + " arguments");
	}

	static object Convert(string arg, Type type)
	{
		if (type == typeof(GameObject))
			return Find(arg, true) ?? throw new ArgumentException("no object " + arg);
		if (type.IsEnum)
			return Enum.Parse(type, arg);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static List<GameObject> AllObjects()
	{
		List<GameObject> all = new List<GameObject>();
		foreach (GameObject root in Engine.Roots())
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				all.Add(t.gameObject);
		return all;
	}

	/// <summary>The first object of that name (or path of names joined with '/'), active ones first.</summary>
	public static GameObject Find(string path, bool includeInactive)
	{
		string[] parts = path.Split('/', 2);
		GameObject found = null;
		foreach (GameObject go in AllObjects())
			if (go.name == parts[0] && (go.activeInHierarchy || (includeInactive && found == null)))
			{
				Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
				if (t != null && (t.gameObject.activeInHierarchy || includeInactive))
				{
					found = t.gameObject;
					if (found.activeInHierarchy)
						break;
				}
			}
		return found;
	}

	/// <summary>The screen, as text: the active objects under the named one (or all), with their label texts and sprite names.</summary>
	public static string Show(string name)
	{
		StringBuilder sb = new StringBuilder();
		if (name.Length > 0)
			Show(Find(name, false) ?? throw new ArgumentException("no active object " + name), 0, sb);
		else
		{
			foreach (GameObject root in Engine.Roots())
				Show(root, 0, sb);
			foreach (string drawn in GUILayout.Drawn)
				sb.Append("gui ").Append(drawn).Append('\n');
		}
		return sb.ToString();
	}

	static void Show(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeInHierarchy)
			return;
		sb.Append(new string(' ', depth * 2)).Append(go.name);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is UILabel label && label.enabled)
				sb.Append(" \"").Append(label.text).Append('"');
			else if (c is UISprite sprite && sprite.enabled && sprite.spriteName.Length > 0)
				sb.Append(" <").Append(sprite.spriteName).Append('>');
		}
		sb.Append('\n');
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1, sb);
	}
}
