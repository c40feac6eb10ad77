/*
 * Drives the level-select screen. On start it reads the highest unlocked level from PlayerPrefs
 * and enables only that many of LevelBtnParent's first 13 child buttons. Pressing a level shows
 * the loading image and an interstitial, stores the choice under "LevelSelected", and loads the
 * mapped scene four seconds later. NextBtnPressed relies on LeveltoLoad, so it only acts after a
 * level press. UnlockLevel checks the coin balance before opening a button.
 */
using UnityEngine;
using System.Collections;
using ConsoliDLL;
using UnityEngine.UI;
using Stores;

public class LevelSelection : MonoBehaviour
{
	public GameObject LevelBtnParent; //check for unlocked levels on load
	private GameObject[] LevelButtons;
	private int UnlockedLevel;
	private AudioSource btnTap;
	public GameObject loadingimage;
	public GameObject MainCamera;//main camera object
	private GameObject BGSound;//get bg music object from scene
	private int LeveltoLoad;

	public Texture[] selectedLevelTextures;
	public Text CoinsText,ObjText;

	private bool isSelected;
	public static bool canCheckText;
	private GameObject lastSelected;
	private Texture lastSelectText;
	/// <summary>
	/// Copied from CoinsText in Awake so static code can reach a label; it holds whichever instance
	/// woke last.
	/// </summary>
	private static Text StaticCoinsText=null;

	void Awake()
	{
		StaticCoinsText = CoinsText;
	}

	// Use this for initialization
	void Start ()
	{
		// CurrentLevel is reset to 1 every time this screen starts; NextBtnPressed may overwrite
		// it.
		PlayerPrefs.SetInt("CurrentLevel",1);
		Time.timeScale = 1; //reset time scale
		ConsoliAds.Instance.LogScreen ("Level Selection");

		BGSound = GameObject.Find ("BGsound");
		if (BGSound) {
			BGSound.transform.position = MainCamera.transform.position;//move bg music object to camera
		}
		//load audio source for button tap sound
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();


		UnlockedLevel = PlayerPrefs.GetInt ("UnlockedLevel", 1);
		// GetChild throws if LevelBtnParent has fewer than 13 children.
		LevelButtons = new GameObject[13]; //store all level buttons

		for (int i = 0; i < 13; i++) {
			LevelButtons [i] = LevelBtnParent.transform.GetChild (i).gameObject;
			// Example: with UnlockedLevel 3, children 0, 1 and 2 pass i + 1 <= 3 and become
			// interactable; the rest stay locked.
			if (i + 1 <= UnlockedLevel) {
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable=true;
				// Each unlocked button needs a "Lockimage" child. Locked buttons keep whatever
				// lock image the scene gives them.
				LevelBtnParent.transform.GetChild(i).transform.FindChild("Lockimage").gameObject.SetActive(false);
			} else {
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable=false;
			}
		}
	}

	//level button pressed
	public void LevelSelectBtnPressed (int levelObject) {
		ConsoliAds.Instance.HideBanner();
		isSelected = true;
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		loadingimage.SetActive (true);
		// Kept in a field because both waitToLoad and LOADD read it later, after this method
		// returns.
		LeveltoLoad = levelObject;
		ConsoliAds.Instance.ShowInterstitial(2);
		PlayerPrefs.SetInt ("LevelSelected", LeveltoLoad);
		StartCoroutine(waitToLoad());
	}

	IEnumerator waitToLoad()
	{
		yield return new WaitForSeconds(4f);
		// Maps a level number to a build index, e.g. 3 loads index 3 and 11 loads index 7. Any
		// unlisted number loads nothing, and the loading image stays shown.
		if (LeveltoLoad == 1 || LeveltoLoad==2 || LeveltoLoad == 4 || LeveltoLoad==6 || LeveltoLoad==8 || LeveltoLoad==9 || LeveltoLoad==10) {
			Application.LoadLevel (2);
		} else if (LeveltoLoad == 3) {
			Application.LoadLevel (3);
		} else if (LeveltoLoad == 5) {
			Application.LoadLevel (4);
		} else if (LeveltoLoad == 7) {

			Application.LoadLevel (5);
		} else if (LeveltoLoad == 11) {
			Application.LoadLevel (7);
		} else if (LeveltoLoad == 12) {
			Application.LoadLevel (8);
		} else if (LeveltoLoad == 13) {
			Application.LoadLevel (9);
		}
	}

	public void NextBtnPressed () {
		if (isSelected) {
			// Example: level 4 sets CurrentLevel to 6. Level 1 keeps the value 1 set in Start.
			if (LeveltoLoad > 1) {
				print ("GREATER");
				PlayerPrefs.SetInt ("CurrentLevel", LeveltoLoad + 2);
			}
			loadingimage.SetActive (true);
			// Invoke looks the method up by its name string, so renaming LOADD stops this call
			// without a compile error.
			Invoke ("LOADD", 2f);
		}
	}

	void LOADD(){
		// Only levels 1 to 6 have a scene name here; other values do nothing.
		if (LeveltoLoad == 1 || LeveltoLoad == 3 || LeveltoLoad == 5) {
			Application.LoadLevel ("scene for edy");
		} else if (LeveltoLoad == 2) {
			Application.LoadLevel ("PlaneScene");
		} else if (LeveltoLoad == 4) {
			Application.LoadLevel ("BoatScene");
		} else if (LeveltoLoad == 6) {
			
			Application.LoadLevel ("Level3");
		}
	}



	//go back to main menu
	public void BackBtnPressed () {
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			btnTap.Play ();
		}
		Application.LoadLevel (0);
	}

	//unlock clicked level
	public void UnlockLevel (GameObject levelObj) {
		// The cost is parsed from the text of the "unlock/cost" child. Non-numeric text throws a
		// FormatException.
		int amt = int.Parse(levelObj.transform.FindChild("unlock").FindChild("cost").GetComponent<Text>().text);
		if (Currency.GetCoinAmount() >= amt) {
			levelObj.GetComponent<Button>().interactable = true;
			levelObj.transform.FindChild("unlock").gameObject.SetActive(false);
			// Runs only after the balance check passes. The label is then refreshed from the
			// balance Currency reports after the update.
			Currency.UpdateCoins(amt,true);
			CoinsText.text = Currency.GetCoinAmount().ToString();
		}
	}

	public static void UpdateCoinsText () {
		// Only raises the static flag; nothing is refreshed here.
		canCheckText = true;
	}
}
