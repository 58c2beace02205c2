// Stand-in for the Unity engine: UnityEngine.MonoBehaviour and its coroutines. The engine loop (Engine.cs)
// calls the script's Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_bAwoken;
		[NonSerialized] internal bool m_bStarted;
		[NonSerialized] internal bool m_bLive;

		/// <summary>
		/// Runs the routine at once up to its first yield, then once a frame after Update as long as what
		/// it yielded (null, WaitForSeconds, WWW, a Coroutine or a nested IEnumerator) lets it go on.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			if (!c.m_bDone)
				Engine.s_Coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.s_Coroutines)
				if (c.m_Owner == this)
					c.m_bDone = true;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		float m_fResumeTime;
		int m_iLastStepFrame;
		internal bool m_bDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal bool Ready()
		{
			if (m_bDone || m_iLastStepFrame == Time.frameCount)
				return false;
			if (m_Wait is WaitForSeconds)
				return Time.time >= m_fResumeTime;
			if (m_Wait is WWW www)
				return www.isDone;
			if (m_Wait is Coroutine other)
				return other.m_bDone;
			return true;
		}

		internal void Step()
		{
			m_iLastStepFrame = Time.frameCount;
			while (m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				bool bMoved;
				try
				{
					bMoved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_bDone = true;
					return;
				}
				if (!bMoved)
				{
					m_Stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				m_Wait = current;
				if (current is WaitForSeconds wait)
					m_fResumeTime = Time.time + wait.m_fSeconds;
				return;
			}
			m_bDone = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}
}
