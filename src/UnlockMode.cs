/// <summary>
/// Unlock kind for FrontEndUI.WorldUnlockedPopUp, whose values are 1 = stars, 2 = keys,
/// 3 = coins: EUNLOCK_ALL is the unlock with all three keys.
/// </summary>
public enum UnlockMode
{
	EUNLOCK_ALL = 2
}
