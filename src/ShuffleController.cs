using UnityEngine;

/// <summary>
/// The get-shuffles screen: buys five or ten shuffles for coins into SaveGameData.iShuffles.
/// </summary>
public class ShuffleController : MonoBehaviour
{
	public GameObject GetShufflesPanel;
	public UILabel ShufflesLabel;

	public void EnterGetShuffles()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inGetShuffles = true;
			frontEnd.InMap = false;
		}
		NGUITools.SetActive(GetShufflesPanel, true);
		vRefreshDisplay();
	}

	public void ExitGetShuffles(bool bPlaySound)
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inGetShuffles = false;
			frontEnd.InMap = true;
			if (bPlaySound && frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("Exit");
		}
		NGUITools.SetActive(GetShufflesPanel, false);
	}

	public void BuyFiveShuffles()
	{
		vBuyShuffles(5, PersistentData.iBuyFiveShufflesPrice);
	}

	public void BuyTenShuffles()
	{
		vBuyShuffles(10, PersistentData.iBuyTenShufflesPrice);
	}

	/// <summary>
	/// Short of coins, the buy-coins screen opens instead.
	/// </summary>
	void vBuyShuffles(int nShuffles, int iPrice)
	{
		Coins coins = FindObjectOfType<Coins>();
		if (Unibiller.GetCurrencyBalance("coins") >= iPrice)
		{
			Unibiller.DebitBalance("coins", iPrice);
			SaveGameData.iShuffles += nShuffles;
			SaveSystem.SaveGame();
			Debug.Log("Bought " + nShuffles + " shuffles for " + iPrice + " coins.");
			if (coins)
				coins.RefreshCoinsDisplay();
			FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
			if (frontEnd && frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("CashRegister");
			vRefreshDisplay();
		}
		else if (coins)
		{
			coins.EnterGetCoins();
		}
	}

	void vRefreshDisplay()
	{
		if (ShufflesLabel != null)
			ShufflesLabel.text = SaveGameData.iShuffles.ToString();
	}
}
