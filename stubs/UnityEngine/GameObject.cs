// Stand-in for the Unity engine: UnityEngine.GameObject, a named object in the scene hierarchy that holds
// components. A new GameObject joins the loaded scene, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] readonly Transform m_Transform;
		[NonSerialized] internal bool m_bActiveSelf = true;
		[NonSerialized] internal bool m_bAsset;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.AddRoot(this);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.parent)
					if (!t.gameObject.m_bActiveSelf || t.gameObject.m_bAsset)
						return false;
				return !m_bDestroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value)
				return;
			m_bActiveSelf = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_bDestroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_bDestroyed)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components)
				if (c is T t && !c.m_bDestroyed)
					found.Add(t);
			foreach (Transform child in go.transform)
				Collect(child.gameObject, includeInactive, found);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Finds an active GameObject by name in the loaded scene.</summary>
		public static GameObject Find(string name)
		{
			// A name with '/' is compared whole here, whereas Unity's GameObject.Find treats it as
			// a path through the hierarchy.
			foreach (GameObject go in Engine.AllObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour mb && !c.m_bDestroyed)
					Engine.Call(mb, methodName, value);
		}
	}
}
