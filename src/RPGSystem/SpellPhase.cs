namespace RPGSystem
{
	/// <summary>
	/// A spell begins, plays its actions for their time, casts, and is done.
	/// </summary>
	public enum SpellPhase
	{
		Begin,
		Action,
		Cast,
		Done
	}
}
