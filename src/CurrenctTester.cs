/*
 * Shows the saved coin balance in a text field on start and after each add or deduct. It can also
 * load another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrenctTester : MonoBehaviour {

	public Text displayObj;

	// Use this for initialization
	void Start () {
		GetCoins ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void GetCoins()
	{
		displayObj.text  = Currency.GetCoinAmount ().ToString();
	}

	public void AddCoins(int amount){
		Currency.UpdateCoins (amount,false);
		GetCoins ();
	}

	public void DeductCoins(int amount){
		Currency.UpdateCoins (amount,true);
		GetCoins ();
	}

	public void ChangeScene()
	{
		Application.LoadLevel ("CurrencyScene2");
	}
}
