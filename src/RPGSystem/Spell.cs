/*
 * Plays a spell as a queue of timed actions followed by a cast. Execute runs OnBegin and then
 * starts the first queued action. Each later Update counts the timer down, and when the time is
 * used up it starts the next action, or, once the queue is empty, runs OnCast and ends in Done.
 * With no actions queued, the timer starts at 0, so the first Update casts at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RPGSystem
{
	/// <summary>
	/// An ability of a character. Execute begins it; the battle controller then calls Update every
	/// frame: the queued actions play one after another for their time, then the spell casts and is
	/// done.
	/// </summary>
	public abstract class Spell
	{
		protected CharacterBase	m_User;
		protected string		m_DisplayName = string.Empty;
		protected bool			m_ShowAbility = true;
		protected SpellPhase	m_Phase = SpellPhase.Begin;

		private List<ActionInfo> m_Actions = new List<ActionInfo>();
		/// <summary>
		/// Kept in step with m_Actions and removed along with it; the names are used only for
		/// logging.
		/// </summary>
		private List<string> m_szActionNames = new List<string>();
		private float m_fActionTimer;

		public Spell(CharacterBase user)
		{
			m_User = user;
		}

		public SpellPhase Phase
		{
			get { return m_Phase; }
		}

		public string DisplayName
		{
			get { return m_DisplayName; }
		}

		public bool ShowAbility
		{
			get { return m_ShowAbility; }
		}

		public virtual bool CanExecute()
		{
			return m_User != null && m_User.IsAlive;
		}

		public virtual void Execute()
		{
			m_Phase = SpellPhase.Begin;
			OnBegin();
			m_Phase = SpellPhase.Action;
			vStartNextAction();
		}

		public virtual void Update()
		{
			if (m_Phase != SpellPhase.Action)
				return;

			// For actions of 0.5 and 1.0 seconds, the second action starts about 0.5 seconds after
			// Execute and the cast comes about 1.0 second after that.
			m_fActionTimer -= Time.deltaTime;
			if (m_fActionTimer > 0f)
				return;

			if (m_Actions.Count > 0)
			{
				vStartNextAction();
				return;
			}

			m_Phase = SpellPhase.Cast;
			OnCast();
			m_Phase = SpellPhase.Done;
		}

		protected virtual void OnBegin()
		{
		}

		protected virtual void OnCast()
		{
		}

		protected void AddAction(string name, ActionInfo info)
		{
			m_szActionNames.Add(name);
			m_Actions.Add(info);
		}

		private void vStartNextAction()
		{
			if (m_Actions.Count == 0)
				return;

			ActionInfo action = m_Actions[0];
			Debug.Log("Spell " + m_DisplayName + ": " + m_szActionNames[0]);
			m_Actions.RemoveAt(0);
			m_szActionNames.RemoveAt(0);
			// The timer is set rather than added to, so any time by which the last frame went past
			// the previous action is dropped.
			m_fActionTimer = action.actionTime;
			action.vPlay();
		}
	}
}
