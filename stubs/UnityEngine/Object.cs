// Stand-in for the Unity engine: UnityEngine.Object, Component and Behaviour, the base of every scene
// object, component and asset. A destroyed object compares equal to null and tests false, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string m_szName = "";
		[NonSerialized] internal bool m_bDestroyed;

		public virtual string name
		{
			get { return m_szName; }
			set { m_szName = value; }
		}

		internal static bool IsAlive(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.m_bDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bA = IsAlive(a), bB = IsAlive(b);
			if (!bA || !bB)
				return bA == bB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && !IsAlive(this));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// The type is written by its short name here, whereas Unity writes the full name, as
			// in "Cube (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object obj in Engine.FindAll(type))
				return obj;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(Engine.FindAll(type)).ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored in this stub, while Unity also sets the copy's
			// rotation.
			Object copy = Engine.Clone(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null)
				go.transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject != null ? m_GameObject.name : base.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		bool m_bEnabled = true;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				if (m_GameObject != null)
					Engine.Refresh(m_GameObject);
			}
		}
	}
}
