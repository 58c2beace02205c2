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
		// In the battle, a shop closed without a purchase gives the turn back at once.
		AARManager aarManager = FindObjectOfType<AARManager>();
		if (aarManager && !aarManager.bBoughtShuffles)
			aarManager.battleController.vPause(false);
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
	/// Short of coins, the buy-coins screen opens instead: in the battle, the battle's own.
	/// </summary>
	void vBuyShuffles(int nShuffles, int iPrice)
	{
		Coins coins = FindObjectOfType<Coins>();
		AARManager aarManager = FindObjectOfType<AARManager>();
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
			if (aarManager)
				vBattleCongrats(aarManager);
		}
		else if (aarManager)
		{
			aarManager.TurnOnBuyCoinsScreen();
		}
		else if (coins)
		{
			coins.EnterGetCoins();
		}
	}

	/// <summary>
	/// In the battle, a purchase closes the shop and shows the congrats pop-up, whose close resumes
	/// the battle (AARManager.TurnOffCongratsScreen).
	/// </summary>
	void vBattleCongrats(AARManager aarManager)
	{
		aarManager.bBoughtShuffles = true;
		ExitGetShuffles(false);
		NGUITools.SetActive(aarManager.pan_Congrats.gameObject, true);
		NGUITools.SetActive(aarManager.pan_Congrats_Button, true);
		aarManager.CongratsTitleText.text = "MORE SHUFFLES!";
		aarManager.CongratsBodyText.text = "You have " + SaveGameData.iShuffles + " shuffles now. Keep spelling!";
		aarManager.CongratsButtonText.text = "OK!";
		aarManager.CongratsSprite.spriteName = "shuffle_icon";
	}

	void vRefreshDisplay()
	{
		if (ShufflesLabel != null)
			ShufflesLabel.text = SaveGameData.iShuffles.ToString();
	}
}
