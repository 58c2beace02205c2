// Stand-in for the Unity engine: Application, Time, Screen, Debug, PlayerPrefs and Resources.
// Settings: PERSISTENT_DATA_PATH (the save folder; default ~/.wordbattle), and the Assets folder found
// upwards from the working folder (Application.dataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Engine services answered from fixed values, the console and the file system: prefs hold only
	/// ints, in a JSON file under the save folder, and resources load from files found by name
	/// under Assets/Resources.
	/// </summary>
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public class Application
	{
		static string s_szPersistentDataPath;
		static string s_szDataPath;

		public static string persistentDataPath
		{
			get
			{
				if (s_szPersistentDataPath == null)
				{
					string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
					if (string.IsNullOrEmpty(path))
						path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wordbattle");
					Directory.CreateDirectory(path);
					s_szPersistentDataPath = path;
				}
				return s_szPersistentDataPath;
			}
		}

		/// <summary>The game's Assets folder: the first one found upwards from the working folder or the program's folder.</summary>
		public static string dataPath
		{
			get
			{
				if (s_szDataPath == null)
					s_szDataPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory) ?? Path.GetFullPath("Assets");
				return s_szDataPath;
			}
		}

		static string FindAssets(string from)
		{
			for (DirectoryInfo dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources")))
					return Path.Combine(dir.FullName, "Assets");
			return null;
		}

		/// <summary>Points the save folder elsewhere (the start and the tests); PlayerPrefs are read anew from it.</summary>
		public static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			s_szPersistentDataPath = path;
			PlayerPrefs.Reload();
		}

		public static int targetFrameRate { get; set; }

		public static NetworkReachability internetReachability
		{
			// Always reachable over a local network in this stub, unlike Unity, which reports the
			// device's current connection.
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public sealed class Time
	{
		static float s_fTime;
		static float s_fTimeScale = 1f;
		static int s_iFrameCount;

		public static float time { get { return s_fTime; } }

		public static float deltaTime { get { return Engine.FrameTime * s_fTimeScale; } }

		public static int frameCount { get { return s_iFrameCount; } }

		public static float timeScale
		{
			get { return s_fTimeScale; }
			set { s_fTimeScale = value; }
		}

		internal static void BeginFrame()
		{
			s_iFrameCount++;
			s_fTime += deltaTime;
		}

		internal static void Reset()
		{
			s_fTime = 0f;
			s_fTimeScale = 1f;
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 in this stub, unlike Unity, which gives the current screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1024; } }

		public static int height { get { return 768; } }
	}

	public sealed class Debug
	{
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false in release builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
			lock (Engine.Errors)
				Engine.Errors.Add(message + "");
		}

		public static void LogException(Exception exception)
		{
			LogError(exception);
		}
	}

	/// <summary>Player preferences, kept as JSON in PlayerPrefs.json under the save folder.</summary>
	public sealed class PlayerPrefs
	{
		static Dictionary<string, int> s_Ints;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, int> Ints
		{
			get
			{
				if (s_Ints == null)
					s_Ints = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				return s_Ints;
			}
		}

		internal static void Reload()
		{
			s_Ints = null;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Ints[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Ints.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			Ints.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Ints));
		}
	}

	/// <summary>
	/// Loads what the game keeps under Assets/Resources: a TextAsset or AudioClip from the file of that
	/// name (any extension), a GameObject from the prefab builder that the start registered.
	/// </summary>
	public sealed class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = Engine.LoadPrefab(path);
				if (prefab != null)
					return prefab;
			}
			string file = FindFile(path);
			if (file == null)
				return null;
			Object asset;
			// Only audio clips, text assets and prefabs load in this stub; any other type, such as
			// a texture, gives null, unlike Unity.
			if (systemTypeInstance == typeof(AudioClip))
				asset = new AudioClip(File.ReadAllBytes(file));
			else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset(File.ReadAllBytes(file));
			else
				return null;
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
				if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full))
					return file;
			return null;
		}
	}
}
