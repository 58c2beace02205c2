// Stand-in for the Unity engine's input and immediate-mode GUI: Input, KeyCode and GUILayout. The start
// presses keys and clicks GUI buttons through Input.Press and GUILayout.Click; a press lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public sealed class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		/// <summary>Holds the key down for the next frame.</summary>
		public static void Press(KeyCode key)
		{
			s_Down.Add(key);
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetButton(string buttonName)
		{
			return false;
		}

		public static bool GetKey(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}
	}

	/// <summary>Records the labels and buttons that the OnGUI calls of a frame draw.</summary>
	public class GUILayout
	{
		static List<string> s_Drawing = new List<string>();
		static string s_szClick;

		/// <summary>What the last frame's OnGUI calls drew: "label: text" and "button: text".</summary>
		public static List<string> Drawn { get; private set; } = new List<string>();

		/// <summary>Clicks the button of that text when the next OnGUI draws it.</summary>
		public static void Click(string text)
		{
			s_szClick = text;
		}

		internal static void BeginFrame()
		{
			s_Drawing = new List<string>();
		}

		internal static void EndFrame()
		{
			Drawn = s_Drawing;
			s_szClick = null;
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void Label(string text)
		{
			s_Drawing.Add("label: " + text);
		}

		public static bool Button(string text)
		{
			s_Drawing.Add("button: " + text);
			if (s_szClick != text)
				return false;
			s_szClick = null;
			return true;
		}
	}
}
