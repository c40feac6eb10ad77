/*
 * Releasing Escape twice within 0.3 seconds opens an exit popup, pauses the game and shows an
 * interstitial ad. The popup's buttons quit the app or resume the game.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour {

	private static QuitApp instance;
	private	uint	exitCount;
	public GameObject	ExitPopup;
	[SerializeField]
	private int AdIndex = 1;

	// Use this for initialization
	void Start () {
		// The first instance is kept across scene loads.
		if(!instance)
		{
			instance=this;
			DontDestroyOnLoad(this);
		}	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			exitCount += 1;
			// The first release starts a 0.3 second timer that resets the count. The IsInvoking
			// check stops later releases from extending that timer.
			if(!IsInvoking("disableDoubleClick"))
				Invoke("disableDoubleClick",0.3f);				
		}
		
		if (exitCount == 2) 
		{
			ShowQuitPanel();
			CancelInvoke("disableDoubleClick");
			Time.timeScale = 0;
		}
	}
	
	public void	ShowQuitPanel(){
		ExitPopup.SetActive (true);
		exitCount = 0;
		ConsoliAds.Instance.ShowInterstitial(AdIndex);
	}

	public void ChangeToGamePlay(){
		Application.LoadLevel ("GamePlay");
	}
	
	public void ExitYes () {
		Application.Quit ();
	}

	public void ExitNo () {
		Time.timeScale = 1;
		ExitPopup.SetActive (false);
	}
	
	void disableDoubleClick()
	{
		exitCount = 0;
	}
}
