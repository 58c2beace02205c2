// Stand-in for Unibill, the outside billing library: it is ready as soon as it is initialised, and it keeps
// the virtual currencies (the game's "coins") as ints in PlayerPrefs. Nothing can be bought through it: the
// game never starts a purchase, and only CreditBalance adds to a balance.
using System;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR
}

public static class Unibiller
{
	public static bool Initialised { get; private set; }

	public static event Action<UnibillState> onBillerReady;

	/// <summary>There are no products to load, so the biller is ready at once.</summary>
	public static void Initialise(object runtimeProducts)
	{
		Initialised = true;
		if (onBillerReady != null)
			onBillerReady(UnibillState.SUCCESS);
	}

	public static decimal GetCurrencyBalance(string currencyIdentifier)
	{
		return PlayerPrefs.GetInt(Key(currencyIdentifier), 0);
	}

	public static void CreditBalance(string currencyIdentifier, decimal amount)
	{
		PlayerPrefs.SetInt(Key(currencyIdentifier), (int)(GetCurrencyBalance(currencyIdentifier) + amount));
		PlayerPrefs.Save();
	}

	/// <summary>Refuses (false, balance unchanged) when the balance is short of the amount.</summary>
	public static bool DebitBalance(string currencyIdentifier, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyIdentifier);
		if (balance < amount)
			return false;
		PlayerPrefs.SetInt(Key(currencyIdentifier), (int)(balance - amount));
		PlayerPrefs.Save();
		return true;
	}

	static string Key(string currencyIdentifier)
	{
		return "Unibill.currency." + currencyIdentifier;
	}
}
