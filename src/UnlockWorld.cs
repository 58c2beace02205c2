using UnityEngine;

/// <summary>
/// The world-unlock screen's buttons. FrontEndUI.SetupUnlockScreen shows StarUnlockButton and
/// UnlockHint when the stars are enough, StarLabels otherwise.
/// </summary>
public class UnlockWorld : MonoBehaviour
{
	public GameObject StarUnlockButton;
	public GameObject UnlockHint;
	public GameObject StarLabels;

	public void UnlockWithStars()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		frontEnd.WorldUnlockedPopUp(1);
	}

	/// <summary>
	/// Pays PersistentData.iUnlockWorldCoinPrice coins; short of coins, the buy-coins screen opens
	/// over the unlock screen.
	/// </summary>
	public void UnlockWithCoins()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (Unibiller.GetCurrencyBalance("coins") >= PersistentData.iUnlockWorldCoinPrice)
		{
			Unibiller.DebitBalance("coins", PersistentData.iUnlockWorldCoinPrice);
			frontEnd.Coinscript.RefreshCoinsDisplay();
			frontEnd.WorldUnlockedPopUp(3);
		}
		else
		{
			if (frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("Buzzer");
			frontEnd.Coinscript.EnterGetCoins();
		}
	}
}
