// Stand-in for the Unity engine's player loop, scene loading and object store. This class is not part of
// Unity's API: the start (host/) and the tests drive the engine through it, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> s_Destroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly List<Action> s_Later = new List<Action>();
		static string s_szPendingLevel;
		static int s_iBuilding;

		/// <summary>Seconds of unscaled time that one frame lasts.</summary>
		public const float FrameTime = 1f / 60f;

		public static string LoadedLevelName { get; private set; }

		public static bool QuitRequested { get; internal set; }

		/// <summary>Every error and exception that the game logged, so that a run can be checked for them.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static void RegisterScene(string name, Action builder)
		{
			s_Scenes[name] = builder;
		}

		/// <summary>
		/// Registers the builder of a prefab that Resources.Load finds under the given path. The prefab is
		/// built once, out of the scene, the first time it is asked for.
		/// </summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder)
		{
			s_PrefabBuilders[path] = builder;
			s_Prefabs.Remove(path);
		}

		/// <summary>Builds a GameObject tree outside the scene, as an asset that Instantiate copies.</summary>
		public static GameObject MakePrefab(Func<GameObject> builder)
		{
			s_iBuilding++;
			GameObject go;
			try
			{
				go = builder();
			}
			finally
			{
				s_iBuilding--;
			}
			RemoveRoot(go);
			go.m_bAsset = true;
			return go;
		}

		internal static GameObject LoadPrefab(string path)
		{
			if (!s_Prefabs.TryGetValue(path, out GameObject go) && s_PrefabBuilders.TryGetValue(path, out Func<GameObject> builder))
			{
				go = MakePrefab(builder);
				s_Prefabs[path] = go;
			}
			return go;
		}

		/// <summary>Drops the loaded scene and builds the named one now.</summary>
		public static void LoadLevelNow(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_Roots.ToArray())
				DestroyNow(go);
			s_Destroys.Clear();
			LoadedLevelName = name;
			s_iBuilding++;
			try
			{
				builder();
			}
			finally
			{
				s_iBuilding--;
			}
			foreach (GameObject go in s_Roots.ToArray())
				Refresh(go);
		}

		/// <summary>Runs the action at the start of the next frame: how a stand-in service answers later.</summary>
		public static void Later(Action action)
		{
			lock (s_Later)
				s_Later.Add(action);
		}

		internal static void RequestLevel(string name)
		{
			s_szPendingLevel = name;
		}

		/// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, OnGUI, then the destroys and a level load.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			Action[] later;
			lock (s_Later)
			{
				later = s_Later.ToArray();
				s_Later.Clear();
			}
			foreach (Action action in later)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
				if (mb.m_bLive && !mb.m_bStarted)
				{
					mb.m_bStarted = true;
					Call(mb, "Start");
				}
			foreach (MonoBehaviour mb in live)
				if (mb.m_bLive && mb.m_bStarted)
					Call(mb, "Update");
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.Ready())
					c.Step();
			s_Coroutines.RemoveAll(c => c.m_bDone);
			foreach (MonoBehaviour mb in live)
				if (mb.m_bLive && mb.m_bStarted)
					Call(mb, "LateUpdate");
			GUILayout.BeginFrame();
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (mb.m_bStarted)
					Call(mb, "OnGUI");
			GUILayout.EndFrame();
			Input.EndFrame();
			for (int i = 0; i < s_Destroys.Count; i++)
				if (s_Destroys[i].Key <= Time.time)
				{
					Object obj = s_Destroys[i].Value;
					s_Destroys.RemoveAt(i--);
					DestroyNow(obj);
				}
			if (s_szPendingLevel != null)
			{
				string level = s_szPendingLevel;
				s_szPendingLevel = null;
				LoadLevelNow(level);
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++)
				Frame();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			Frames(Mathf.CeilToInt(seconds / FrameTime));
		}

		/// <summary>Runs frames until the condition holds or the seconds run out; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (int i = 0; i < Mathf.CeilToInt(seconds / FrameTime); i++)
			{
				if (condition())
					return true;
				Frame();
			}
			return condition();
		}

		/// <summary>Drops the scene and every engine state, for a fresh start (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Roots.ToArray())
				DestroyNow(go);
			s_Roots.Clear();
			s_Coroutines.Clear();
			s_Destroys.Clear();
			s_Prefabs.Clear();
			lock (s_Later)
				s_Later.Clear();
			s_szPendingLevel = null;
			LoadedLevelName = null;
			QuitRequested = false;
			Errors.Clear();
			Time.Reset();
			Input.EndFrame();
			GUILayout.EndFrame();
			PlayerPrefs.Reload();
		}

		public static IEnumerable<GameObject> Roots()
		{
			return s_Roots.ToArray();
		}

		internal static void AddRoot(GameObject go)
		{
			if (!s_Roots.Contains(go))
				s_Roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_Roots.Remove(go);
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in s_Roots.ToArray())
				Walk(root, all);
			return all;
		}

		static void Walk(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.m_Children)
				Walk(child.gameObject, all);
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
						yield return c;
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.m_Components)
					if (c is MonoBehaviour mb && mb.m_bLive)
						live.Add(mb);
			return live;
		}

		/// <summary>
		/// Brings the behaviours under an object in line with its active state: Awake the first time they
		/// are active, OnEnable and OnDisable as they go live or stop, coroutines stopped when inactive.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			if (s_iBuilding > 0 || go.m_bAsset || go.m_bDestroyed)
				return;
			bool bActive = go.activeInHierarchy;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.m_bDestroyed)
					continue;
				if (bActive && !mb.m_bAwoken)
				{
					mb.m_bAwoken = true;
					Call(mb, "Awake");
				}
				bool bLive = bActive && mb.enabled && !mb.m_bDestroyed;
				if (bLive && !mb.m_bLive)
				{
					mb.m_bLive = true;
					Call(mb, "OnEnable");
				}
				else if (!bLive && mb.m_bLive)
				{
					mb.m_bLive = false;
					Call(mb, "OnDisable");
				}
				if (!bActive)
					mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				Refresh(child.gameObject);
		}

		/// <summary>Calls a script's message method by name, if it has one; an exception is logged, as Unity does.</summary>
		public static object Call(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo info = FindMethod(mb.GetType(), method, args.Length);
			if (info == null)
				return null;
			try
			{
				object result = info.Invoke(mb, info.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine && mb.gameObject.activeInHierarchy)
					return mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string method, int argCount)
		{
			string key = type.FullName + ":" + method + ":" + argCount;
			if (s_Methods.TryGetValue(key, out MethodInfo info))
				return info;
			for (Type t = type; t != null && info == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && (m.GetParameters().Length == argCount || m.GetParameters().Length == 0))
					{
						info = m;
						if (m.GetParameters().Length == argCount)
							break;
					}
			s_Methods[key] = info;
			return info;
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (Object.IsAlive(obj))
				s_Destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray())
					DestroyComponent(c);
				go.transform.m_Children.Clear();
				if (go.transform.parent != null)
					go.transform.parent.m_Children.Remove(go.transform);
				RemoveRoot(go);
				go.m_bDestroyed = true;
			}
			else if (obj is Transform t)
				DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.m_Components.Remove(c);
			}
			else
				obj.m_bDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.m_bLive)
				{
					mb.m_bLive = false;
					Call(mb, "OnDisable");
				}
				mb.StopAllCoroutines();
				if (mb.m_bAwoken)
					Call(mb, "OnDestroy");
			}
			c.m_bDestroyed = true;
		}

		/// <summary>
		/// Instantiate: copies a GameObject tree with its components. Serialized fields (public or
		/// [SerializeField] in scripts, all state of the engine's own components) are copied, and a
		/// reference to an object inside the copied tree points into the copy.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			s_iBuilding++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component)
						CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				s_iBuilding--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_bActiveSelf = source.m_bActiveSelf;
			if (parent != null)
				copy.transform.SetParent(parent, false);
			map[source] = copy;
			foreach (Component c in source.m_Components)
			{
				if (c.m_bDestroyed)
					continue;
				if (c is Transform)
				{
					map[c] = copy.transform;
					continue;
				}
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = copy;
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly Assembly s_EngineAssembly = typeof(Engine).Assembly;

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					if (!f.IsPublic && t.Assembly != s_EngineAssembly && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (!Serializable(f.FieldType))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static bool Serializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return Serializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(type.GetGenericArguments()[0]);
			return type.IsClass && type.IsSerializable && !typeof(IDictionary).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (value is Object obj)
				return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			object clone = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, clone, map);
			return clone;
		}
	}
}
