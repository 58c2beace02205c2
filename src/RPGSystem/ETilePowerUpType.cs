namespace RPGSystem
{
	/// <summary>
	/// Power-up that a letter tile carries (SPowerUpInfo.eType).
	/// </summary>
	public enum ETilePowerUpType
	{
		none,
		multiplier_2x,
		health,
		poison,
		drain,
		freeze
	}
}
