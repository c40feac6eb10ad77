/*
 * Stores the coin balance in player prefs under "Coins", with a static working copy. Every read
 * and update reloads it first, and updates write it back.
 */
using UnityEngine;

public class Currency {

	private static int _Coins;


	public static int GetCoinAmount()
	{
		ManagePlayerPrefs ();
		return _Coins;
	}

	public static void UpdateCoins(int coins,bool deductCoins)
	{
		// Reloads first, so a new session adds to the stored balance.
		ManagePlayerPrefs ();
		if (deductCoins == false)
			_Coins += coins;
		else {
			// A deduction larger than the balance stops at zero: 30 minus 50 stores 0.
			_Coins -= coins;
			if(_Coins<=0)
				_Coins=0;
		}
		ManagePlayerPrefs (false);
	}

	private static void ManagePlayerPrefs(bool getCoins=true)
	{
		if (getCoins)
			_Coins = PlayerPrefs.GetInt ("Coins",0);
		else
			PlayerPrefs.SetInt ("Coins",_Coins);
	}
	

}
