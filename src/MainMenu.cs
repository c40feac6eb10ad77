/*
 * Runs the main menu as a small state machine kept in currentScreen and animated by tween
 * components. Mode buttons set GeneratePrisoners.currentGameLevel. A coroutine then slides in the
 * level panel and unlocks level buttons from the PlayerPrefs key named after that difficulty.
 * Picking a level reverses the panel. When that tween finishes, the camera zooms, the player and
 * prisoner start moving, and the chosen build index loads. canPressBack gates the back button and
 * is switched back on through tween onFinished callbacks. The sound and music toggles persist to
 * PlayerPrefs and start or stop the BGsound object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using ConsoliDLL;
using com.ootii.Messages;
using System.Timers;
public class MainMenu : MonoBehaviour
{
	public static System.Timers.Timer aTimer;

	/// <summary>
	/// Holds "Main", "Modes" or "Levelselect"; BackBtnPressed branches on these exact strings.
	/// </summary>
	string currentScreen = "Main";

	public GameObject SplashObject,logo,SoundBtn,MusicBtn,settingsPopup;
	public Texture[] SoundText;
	private AudioSource btnTap;
	public GameObject Indicators; //for triggering indicators
	private int lstManNum;
	private GameObject MAN; //for moving man on start
	public GameObject ManStartPos;


	public GameObject feedbackPopup;
	private bool feedbackShow;
	public GameObject[] buttons;//container to access them if needed
	public GameObject Loading;//loading screen
	public GameObject LevelSelection,modeSelection,player,Prisoner;//main Menu screens

	int leveltoload;
	/// <summary>
	/// Static, so it survives scene loads. When true, Start skips the intro tweens, opens on the
	/// mode screen and clears the flag.
	/// </summary>
	public static bool backFromGame=false;
	bool canPressBack=false;
	public GameObject CrosspromoImage;

	public static bool isFirst = true;
	static bool canShowFeedback;

	public Text coinsText;

	//for unlocking levels
	private GameObject[] LevelButtons;
	private int UnlockedLevel;
	public GameObject LevelBtnParent;

	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 1;
		 // Clears any earlier level choice each time the menu starts.
		 PlayerPrefs.SetInt("LevelSelected",0);
		// Sized 8 to match the loop in CheckUnlockedLevels.
		LevelButtons = new GameObject[8];
		Time.timeScale = 1;
		//default values
		PlayerPrefs.SetInt ("Sound", PlayerPrefs.GetInt ("Sound", 1));
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();

		//sound settings
		coinsText.text = Currency.GetCoinAmount ().ToString ();
		// The if without braces guards only the texture assignment, so the sound icon is updated
		// only when a BGsound object exists.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			if(GameObject.Find("BGsound"))
			SoundBtn.GetComponent<RawImage> ().texture = SoundText [1];
		} else {
			SoundBtn.GetComponent<RawImage> ().texture = SoundText [0];
			if(GameObject.Find("BGsound"))
				GameObject.Find("BGsound").GetComponent<AudioSource>().Stop();
		}
		canPressBack = false;
		// Turns off the logo tweens and the first three button tweens so they stay where they are,
		// then plays buttons[4] in and opens the mode list.
		if(backFromGame)
		{
			backFromGame=false;
			currentScreen="Modes";
			logo.GetComponent<TweenPosition>().enabled=false;
			logo.GetComponent<TweenRotation>().enabled=false;
			buttons[0].GetComponent<TweenPosition>().enabled=false;
			buttons[1].GetComponent<TweenPosition>().enabled=false;
			buttons[2].GetComponent<TweenPosition>().enabled=false;



			buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"EnableBack"));
			buttons[4].GetComponent<TweenPosition>().PlayForward();
			// Started by name, with "mode" selecting the mode-list branch of EnableModes.
			StartCoroutine("EnableModes", "mode");
		}

	}



	/// <summary>
	/// Hides the splash after 5 seconds, starts the background music and logs the screen. One
	/// second later it shows interstitial 0.
	/// </summary>
	IEnumerator DisableSplash()
	{
		yield return new WaitForSeconds (5);
		SplashObject.SetActive (false);
		GameObject.Find ("BGsound").GetComponent<AudioSource> ().Play ();
		ConsoliAds.Instance.LogScreen ("Main Menu");
		yield return new WaitForSeconds (1);

		ConsoliAds.Instance.ShowInterstitial(0);

	}

	void EnableBack()
	{
		canPressBack = true;
	}



	/// <summary>
	/// Restarts itself after each toggle, so the indicators blink every half second until the
	/// coroutine is stopped or the object is disabled.
	/// </summary>
	IEnumerator ToggleIndicators()
	{
		yield return new WaitForSeconds(0.5f);
		Indicators.SetActive(!Indicators.activeSelf);
		StartCoroutine("ToggleIndicators");
	}

	/// <summary>
	/// After one second, removes the TweenVolume component from BGsound, so that tween no longer
	/// changes its volume.
	/// </summary>
	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1f);
		Destroy(GameObject.Find("BGsound").GetComponent<TweenVolume>());
	}

	public void PlayBtnPressed() {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		if (GameObject.Find ("BGsound")) {
			GameObject.Find ("BGsound").transform.parent = null;
		}
		Loading.SetActive (true);
		ConsoliAds.Instance.ShowInterstitial (1);
		StartCoroutine (loadinglevel ());

	}

	IEnumerator loadinglevel()
	{
		// Waits 8 seconds behind the loading screen, then loads build index 1.
		yield return new WaitForSeconds(8f);
		Application.LoadLevel(1);
	}



	/// <summary>
	/// "mode" slides the mode buttons in and "level" slides the level panel in. Any other value
	/// only clears canPressBack.
	/// </summary>
	IEnumerator EnableModes(string param)
	{
		canPressBack = false;
		yield return new WaitForSeconds(1f);
		if (param == "mode") {

			foreach (Transform child in modeSelection.transform) {
				child.GetComponent<TweenPosition> ().PlayForward ();
				child.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
			}
		}
		if (param == "level") {
			LevelSelection.GetComponent<TweenPosition>().PlayForward();
			LevelSelection.GetComponent<TweenPosition>().onFinished.Add (new EventDelegate (this, "EnableBack"));
			// Uses the enum name, e.g. "Easy", as the PlayerPrefs key, so each difficulty keeps
			// its own unlocked-level count.
			CheckUnlockedLevels (GeneratePrisoners.currentGameLevel.ToString());
		}
	}

	public void RateBtnPressed () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
			// If the feedback popup is open, closes it and restores the buttons before opening the
			// store page.
			if (feedbackShow) {
				feedbackShow = false;
				feedbackPopup.GetComponent<TweenScale> ().PlayReverse ();
				foreach (GameObject btns in buttons) {
					btns.SetActive (true);
				}
			}
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public void NotNowPressed () {
		feedbackShow = false;
		feedbackPopup.GetComponent<TweenScale>().PlayReverse();
		foreach (GameObject btns in buttons) {
			btns.SetActive(true);
		}
		// Sets the stored FeedbackCount to 0 when the player declines.
		PlayerPrefs.SetInt("FeedbackCount",0);
	}
	public void MoreGameBtnPressed() {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio"); //for dev's account
	}

	public void SoundBtnPressed () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		// The tap plays first under the old setting, so switching sound off still clicks once and
		// switching it on is silent.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			PlayerPrefs.SetInt ("Sound", 0);
			SoundBtn.GetComponent<RawImage> ().texture = SoundText [0];
			GameObject.Find ("BGsound").GetComponent<AudioSource> ().Stop ();
		} else {
			PlayerPrefs.SetInt ("Sound", 1);
			SoundBtn.GetComponent<RawImage> ().texture = SoundText [1];
			GameObject.Find ("BGsound").GetComponent<AudioSource> ().Play ();
		}
	}

	public void MusicBtnPressed () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		// Turning music off clears the icon and makes it fully transparent. Turning it on reuses
		// SoundText[1].
		if (PlayerPrefs.GetInt ("Music", 1) == 1) {
			PlayerPrefs.SetInt ("Music", 0);
			MusicBtn.GetComponent<RawImage> ().texture = null;
			MusicBtn.GetComponent<RawImage> ().color = new Color (1, 1, 1, 0);
			if (GameObject.Find ("BGsound")) {
				GameObject.Find ("BGsound").GetComponent<AudioSource> ().Stop ();
			}
		} else {
			PlayerPrefs.SetInt ("Music", 1);
			MusicBtn.GetComponent<RawImage> ().texture = SoundText [1];
			MusicBtn.GetComponent<RawImage> ().color = new Color (1, 1, 1, 1);
			if (GameObject.Find ("BGsound")) {
				GameObject.Find ("BGsound").GetComponent<AudioSource> ().Play ();
			}
		}
	}

	public void ModeSelect(GameObject sender)
	{
		canPressBack = false;
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();

		}
		currentScreen="Levelselect";

		print (sender.name);
		// Dispatches on the button object's name. Any name other than these three keeps the
		// previous difficulty.
		switch (sender.name)
		{
		case "easy":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Easy;
			break;

		case "medium":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Medium;
			break;

		case "hard":
			GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Hard;
			break;

		default:
			break;
		}

		foreach (Transform child in modeSelection.transform) {
			child.GetComponent<TweenPosition> ().PlayReverse ();
			child.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
		}
		StartCoroutine("EnableModes", "level");

	}

	public void LevelSelected(int sender)
	{
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		CrosspromoImage.SetActive(false);

		buttons[4].GetComponent<TweenPosition>().PlayReverse();

				PlayerPrefs.SetInt("LevelSelected", sender);
		// Stored for ChangeLevel, which passes it straight to LoadLevel as a build index.
		leveltoload = sender;
		EnablePlayer();
	}

	void EnablePlayer()
	{
		LevelSelection.GetComponent<TweenPosition>().PlayReverse();
		// RemoveTween runs once the panel finishes sliding out, which starts the player sequence.
		LevelSelection.GetComponent<TweenPosition>().onFinished.Add (new EventDelegate (this, "RemoveTween"));
	}

	public void RemoveTween()
	{
		print ("inside");
		StartCoroutine(MovePlayer());
	}

	/// <summary>
	/// Zooms the camera, starts both agents after 1.5 seconds, and changes level 6 seconds later,
	/// about 7.5 seconds in all.
	/// </summary>
	IEnumerator MovePlayer()
	{
		Camera.main.GetComponent<TweenFOV> ().PlayForward();
		yield return new WaitForSeconds(1.5f);
		player.GetComponent<NavAgentMove> ().enabled = true;
		Prisoner.GetComponent<Animator> ().SetBool("Yelling",false);
		Prisoner.GetComponent<NavAgentMove> ().enabled = true;
		yield return new WaitForSeconds(6);
		ChangeLevel();
	}

	void ChangeLevel () {
		ConsoliAds.Instance.HideBanner();
		Loading.SetActive(true);
		Application.LoadLevel(leveltoload);
	}

	public void settingsBtnPressed () {
		// Treats any x scale below 1, including mid-tween, as closed and opens the popup.
		if (settingsPopup.transform.localScale.x < 1) {
			logo.SetActive(false);
			settingsPopup.GetComponent<TweenScale>().PlayForward();
		} else {
			settingsPopup.GetComponent<TweenScale>().PlayReverse();
			logo.SetActive(true);
		}
	}

	void callAds () {
	}

	public void BackBtnPressed(GameObject backBtn)
	{
		// Presses are ignored until a tween callback calls EnableBack.
		if (!canPressBack) {
			return;
		}
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		canPressBack = false;
		// Modes goes back to Main and Levelselect goes back to Modes. On Main, this method only
		// clears canPressBack.
		if (currentScreen == "Modes") {
			currentScreen="Main";
			logo.GetComponent<TweenPosition>().PlayForward();
			logo.GetComponent<TweenRotation>().PlayForward();
			foreach (Transform child in modeSelection.transform) {
				child.GetComponent<TweenPosition> ().PlayReverse ();
				child.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
			}
			for (int i = 0; i < 3; i++) {
				buttons [i].GetComponent<TweenPosition>().PlayForward();
			}

			buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"EnableBack"));
			backBtn.GetComponent<TweenPosition>().PlayReverse();
		} else if (currentScreen == "Levelselect") {
			currentScreen="Modes";
			LevelSelection.GetComponent<TweenPosition>().PlayReverse ();
			LevelSelection.GetComponent<TweenPosition>().onFinished.Add (new EventDelegate (this, "EnableBack"));
			foreach (Transform child in modeSelection.transform) {
				child.GetComponent<TweenPosition> ().PlayForward ();
				child.GetComponent<TweenPosition> ().onFinished.Add (new EventDelegate (this, "EnableBack"));
			}
		}
	}

	//check unlocked levels level selection
	void CheckUnlockedLevels (string Param) {
		// Example: if the stored "Medium" value is 3, buttons 0 to 2 become interactable with
		// their unlock overlay hidden, and 3 to 7 are locked with it shown. Each of the 8 children
		// needs an "unlock" child.
		UnlockedLevel = PlayerPrefs.GetInt (Param, 1);
		for (int i = 0; i < 8; i++) {
			LevelButtons [i] = LevelBtnParent.transform.GetChild (i).gameObject;
			if (i + 1 <= UnlockedLevel) {
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable=true;
				LevelBtnParent.transform.GetChild(i).transform.FindChild("unlock").gameObject.SetActive(false);
			} else {
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable=false;
				LevelBtnParent.transform.GetChild(i).transform.FindChild("unlock").gameObject.SetActive(true);
			}
		}
	}

	public void ShopBtnPressed () {
		ConsoliAds.Instance.HideBanner();
		// Hides the banner, then loads build index 6.
		Application.LoadLevel(6);
	}
}
