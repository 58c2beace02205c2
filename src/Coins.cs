using UnityEngine;
using System.Collections;

/// <summary>
/// The coin counter and the buy-coins screen. The balance is Unibill's "coins" currency.
/// </summary>
public class Coins : MonoBehaviour
{
	public UILabel CoinsLabel;
	public GameObject GetCoinsPanel;
	public GameObject PlusFiveCoins;	// the "+5" shown when a coin bonus is paid
	public float fPlusFiveTime = 2f;

	void Start()
	{
		NGUITools.SetActive(PlusFiveCoins, false);
		RefreshCoinsDisplay();
	}

	public void RefreshCoinsDisplay()
	{
		if (CoinsLabel != null)
			CoinsLabel.text = ((int)Unibiller.GetCurrencyBalance("coins")).ToString();
	}

	/// <summary>
	/// The caller has credited the coins already; this shows them.
	/// </summary>
	public void GiveFiveCoins()
	{
		RefreshCoinsDisplay();
		StartCoroutine(ShowPlusFive());
	}

	IEnumerator ShowPlusFive()
	{
		NGUITools.SetActive(PlusFiveCoins, true);
		yield return new WaitForSeconds(fPlusFiveTime);
		NGUITools.SetActive(PlusFiveCoins, false);
	}

	public void EnterGetCoins()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inBuyCoins = true;
			frontEnd.InMap = false;
		}
		RefreshCoinsDisplay();
		NGUITools.SetActive(GetCoinsPanel, true);
	}

	public void ExitGetCoins()
	{
		FrontEndUI frontEnd = FindObjectOfType<FrontEndUI>();
		if (frontEnd)
		{
			frontEnd.inBuyCoins = false;
			frontEnd.InMap = true;
			if (frontEnd.sfxPlayer != null)
				frontEnd.sfxPlayer.PlayNamedSound("Exit");
		}
		NGUITools.SetActive(GetCoinsPanel, false);
	}
}
