// Stand-in for the Unity engine: UnityEngine.Transform, the place of a GameObject in the hierarchy.
// Positions add up along the parents (no rotation or scale is applied to them: nothing is drawn).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return m_Parent != null ? m_Parent.position + localPosition : localPosition; }
			set { localPosition = m_Parent != null ? value - m_Parent.position : value; }
		}

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == m_Parent)
				return;
			Vector3 world = position;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			else
				Engine.RemoveRoot(gameObject);
			m_Parent = newParent;
			if (m_Parent != null)
				m_Parent.m_Children.Add(this);
			else if (!gameObject.m_bAsset)
				Engine.AddRoot(gameObject);
			if (worldPositionStays)
				position = world;
			Engine.Refresh(gameObject);
		}

		public Transform root
		{
			get { return m_Parent != null ? m_Parent.root : this; }
		}

		/// <summary>A child by name, or by a path of names joined with '/'.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_Children)
					if (child.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(m_Children).GetEnumerator();
		}
	}
}
