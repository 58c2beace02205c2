using UnityEngine;

/// <summary>
/// The get-lives screen: the lives owned, the time to the next free one, and a refill for coins.
/// It also keeps the lives clock running, as LivesController asks to be updated every frame.
/// </summary>
public class Lives : MonoBehaviour
{
	public GameObject GetLivesPanel;
	public UILabel LivesLabel;
	public UILabel NextLifeLabel;
	public UILabel RefillPriceLabel;

	void Update()
	{
		LivesController.UpdateLives();
		if (GetLivesPanel != null && GetLivesPanel.activeSelf)
			vRefreshDisplay();
	}

	void vRefreshDisplay()
	{
		if (LivesLabel != null)
			LivesLabel.text = SaveGameData.iLives.ToString();
		if (NextLifeLabel != null)
		{
			if (SaveGameData.iLives >= PersistentData.iMaxLives)
			{
				NextLifeLabel.text = "FULL";
			}
			else
			{
				long nSeconds = LivesController.GetTimeToNextLifeInSeconds();
				NextLifeLabel.text = (nSeconds / 60).ToString() + ":" + (nSeconds % 60).ToString("00");
			}
		}
		if (RefillPriceLabel != null)
			RefillPriceLabel.text = PersistentData.iLifeRefillCoinPrice.ToString();
	}

	public void EnterGetLives()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inGetLives = true;
			frontEnd.InMap = false;
		}
		NGUITools.SetActive(GetLivesPanel, true);
		vRefreshDisplay();
	}

	public void ExitGetLives()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inGetLives = false;
			frontEnd.InMap = true;
			if (frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("Exit");
		}
		NGUITools.SetActive(GetLivesPanel, false);
	}

	/// <summary>
	/// Fills the lives up for PersistentData.iLifeRefillCoinPrice coins; short of coins, the
	/// buy-coins screen opens instead. Nothing is charged while the lives are full.
	/// </summary>
	public void BuyLivesRefill()
	{
		if (SaveGameData.iLives >= PersistentData.iMaxLives)
			return;

		Coins coins = FindObjectOfType<Coins>();
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (Unibiller.GetCurrencyBalance("coins") >= PersistentData.iLifeRefillCoinPrice)
		{
			Unibiller.DebitBalance("coins", PersistentData.iLifeRefillCoinPrice);
			SaveGameData.iLives = PersistentData.iMaxLives;
			SaveSystem.SaveGame();
			Debug.Log("Lives refilled for " + PersistentData.iLifeRefillCoinPrice + " coins.");
			if (coins)
				coins.RefreshCoinsDisplay();
			if (frontEnd && frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("CashRegister");
			vRefreshDisplay();
		}
		else if (coins)
		{
			coins.EnterGetCoins();
		}
	}
}
