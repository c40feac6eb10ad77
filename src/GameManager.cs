/*
 * Sets up the chosen level and tracks its goals. Start reads the level and weapon from player
 * prefs and takes the matching level object. It places the player and car at that object's marker
 * children, then sets weapons, buttons and the brief text per level number. Update switches
 * cameras and UI panels between on foot, driving and gliding. Other objects call TreeCut,
 * EnemyDead and RobPlaceDone to count goals down and open an end point, and LevelSuccess or
 * LevelFail to finish the level.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameManager : MonoBehaviour {

	public UIManager	UI_Manager;
	public	GameObject	Player;
	public	GameObject	GliderCam;
	public	GameObject	CarCamera;
	public	GameObject	MainCamera;
	public	GameObject	PlayerUI;
	public	GameObject	CarUI;
	public	GameObject	GliderUI;
	public	GameObject	RadarThings;
	public	GameObject	CarCamTarget;
	public	GameObject	GliderCamTarget;
	public	CarUIController	carControls;
	public	GameObject[]	Levels;
	public	int					LevelNumber;
	public	GameObject			CurrentLevelObject;
	public	GameObject			EndPoint;
	private	int					cutTreeCount;
	private	int					EnemyCount;
	private	int					robPlaceCount;
	private	bool				canCheckTree;
	public int					SelectedGun;
	private GameObject			EndCarPoint;
	public	GameObject			Car;
	public	GameObject			HealthSlider;
	public	Text				briefText;

	public enum GameState {
		None,
		InGame,
		LevelSuccess,
		LevelFail
	};
	public GameState gameState;

	// Use this for initialization
	void Start () {
		// Level 6 is used when nothing is saved. Levels is zero-based, so level 6 loads Levels[5].
		LevelNumber 	= PlayerPrefs.GetInt ("LevelSelected",6);
		CurrentLevelObject 	= Levels[LevelNumber-1];
		SelectedGun	=	PlayerPrefs.GetInt("SelectedWeapon",1);
		// A child is matched by the name "Start" first, then by tag, then by name. Each child
		// tagged Prisoner adds one to EnemyCount, which EnemyDead later counts down.
		foreach (Transform child in CurrentLevelObject.transform) {
			if(child.name=="Start")
				Player.transform.position	=	child.transform.position;
			else if (child.tag=="EndPoint") {
				EndPoint	=	child.gameObject;
			}else if (child.tag=="Prisoner") {
				EnemyCount++;
			}else if(child.name=="EndCarPoint"){
				EndCarPoint	=	child.gameObject;
			}else if(child.name=="CarStartPos"){
				Car.transform.position	=	child.transform.position;
				Car.transform.rotation	=	child.transform.rotation;
			}
		}

		// Level numbers without a case here (3, 5, 7 and any other) skip this setup and only get
		// the activation below.
		switch (LevelNumber) {

		case 1 :
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			UI_Manager.AimBtn.SetActive (false);
			UI_Manager.ShootBtn.SetActive (false);
			briefText.text	= "Fly the Glider and Reach the destination";
			break;

		case 2:
			// With a count of 2 and tree checking on, the second TreeCut call opens the end point.
			cutTreeCount	=	2;
			canCheckTree	=	true;
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			Player.GetComponent<CharacterControl>().EnableWeaponName(0);
			UI_Manager.AimBtn.SetActive (false);
			UI_Manager.ShootBtn.SetActive (false);
			briefText.text	= "Cut Down 2 Trees to complete the level";
			break;
		case 3:
			break;
		case 4:
			cutTreeCount	=	5;
			canCheckTree	=	true;
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			Player.GetComponent<CharacterControl>().EnableWeaponName(0);
			UI_Manager.AimBtn.SetActive (false);
			UI_Manager.ShootBtn.SetActive (false);
			briefText.text	= "Cut Down 5 Trees to complete the level";
			break;

		case 6:
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			UI_Manager.AimBtn.SetActive (false);
			UI_Manager.ShootBtn.SetActive (false);
			briefText.text	= "Drive the Car to the Fuel Station then reach the destination";
			break;
		
		// Levels 8 to 10 enable the radar, arm the player with the saved gun and show the health
		// bar.
		case 8:
			RadarThings.SetActive(true);
			if(Player.GetComponent<Radar>())
				Player.GetComponent<Radar>().enabled=true;

			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			Player.GetComponent<CharacterControl>().EnableWeaponName(SelectedGun);
			HealthSlider.SetActive(true);
			print("ENEMY COUNT: "+EnemyCount);
			briefText.text	= "Find and Kill 5 Peoples with the Gun At Different Locations";
			break;

		case 9:
			RadarThings.SetActive(true);
			if(Player.GetComponent<Radar>())
				Player.GetComponent<Radar>().enabled=true;
				
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			Player.GetComponent<CharacterControl>().EnableWeaponName(SelectedGun);
			HealthSlider.SetActive(true);
			print("ENEMY COUNT: "+EnemyCount);
			briefText.text	= "Kill 5 Policemen and guards standing at different places";
			break;


		case 10:
			RadarThings.SetActive(true);
			if(Player.GetComponent<Radar>())
				Player.GetComponent<Radar>().enabled=true;
				
			Player.GetComponent<CharacterControl>().DisableAllWeapons();
			Player.GetComponent<CharacterControl>().EnableWeaponName(SelectedGun);
			HealthSlider.SetActive(true);
			print("ENEMY COUNT: "+EnemyCount);
			briefText.text	= "Kill 3 Policemen and then Drive to the End";
			break;
		}
		// The level object is activated only after its children have been scanned and the player
		// and car placed.
		CurrentLevelObject.SetActive (true);
		gameState = GameState.InGame;
	}
	
	// Update is called once per frame
	void Update () {
		// Driving is checked before gliding, so driving wins if both flags are set. The main
		// camera's far clip plane is cut to 1 while the car or glider view is active, and set back
		// to 1000 on foot.
		if (Player.GetComponent<CharacterControl> ().driving) {
			MainCamera.GetComponent<Camera>().farClipPlane = 1;
			CarCamera.SetActive (true);
			CarUI.SetActive (true);
			PlayerUI.SetActive(false);
			GliderUI.SetActive(false);
		}else if (Player.GetComponent<CharacterControl> ().gliding) {
			GliderCam.GetComponent<SmoothFollowCSharp>().target	=	GliderCamTarget.transform;
			GliderCam.GetComponent<SmoothFollowCSharp>().height	=	2.1f;
				MainCamera.GetComponent<Camera>().farClipPlane = 1;
				GliderCam.GetComponent<Camera>().depth	=	2;
				GliderCam.SetActive (true);
				CarUI.SetActive (false);
				PlayerUI.SetActive(false);
				GliderUI.SetActive(true);
		} else {
			MainCamera.GetComponent<Camera>().farClipPlane = 1000;
			CarCamera.SetActive (false);
			GliderCam.SetActive (false);
			CarUI.SetActive (false);
			PlayerUI.SetActive(true);
			GliderUI.SetActive(false);
		}
	}

	/// <summary>
	/// Ignored unless the level turned tree checking on. On level 4 the count starts at 5, and the
	/// fifth call reaches 0 and opens the end point. Later calls are ignored because checking is
	/// switched off.
	/// </summary>
	public	void	TreeCut(){
		if (canCheckTree) {
			cutTreeCount -= 1;
			print("Tree Cut Down + Tree Count: "+cutTreeCount);
			if(cutTreeCount<=0)
			{
				canCheckTree	=	 false;
				EndPoint.SetActive(true);
			}
		}

	}

	public	void	LevelSuccess(){
		print("LEVEL SUCCESS");
		gameState = GameState.LevelSuccess;
		Player.GetComponent<CharacterControl> ().playerControls.Controller.ResetController ();
		print ("Level Numver " + LevelNumber + "unlocks levels " + PlayerPrefs.GetInt ("UnlockedLevel", 1));
		// Unlocking is capped relative to the current level. Finishing level 2 with UnlockedLevel
		// 5 gives 6 > 5, so UnlockedLevel becomes 6 and 50 coins are added. With UnlockedLevel 6
		// nothing changes.
		if (LevelNumber + 4 > PlayerPrefs.GetInt ("UnlockedLevel", 1)) {
			PlayerPrefs.SetInt ("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel", 1)+1);
			Currency.UpdateCoins(50, false);
		}	
		GameObject.Find ("UIManager").GetComponent<UIManager> ().ShowLevelSuccess ();
		
	}

	public	void	LevelFail(){
		print("LEVEL FAIL");
		gameState = GameState.LevelFail;
		Player.GetComponent<CharacterControl> ().playerControls.Controller.ResetController ();
		GameObject.Find ("UIManager").GetComponent<UIManager> ().ShowLevelFail ();
	}

	/// <summary>
	/// Level 8 opens the end point only when EnemyCount is at or below 0 and robPlaceCount equals
	/// 0. Level 9 opens it on any call. Other levels only decrement the count.
	/// </summary>
	public	void	RobPlaceDone(){
		robPlaceCount--;
		print("Place Robbed");
		if (LevelNumber == 8) {
			if(EnemyCount<=0 && robPlaceCount==0)				{
				EndPoint.SetActive(true);
			}
		}else if(LevelNumber==9){
			EndPoint.SetActive(true);
		}
	}

	/// <summary>
	/// On level 10 the last kill hides the health bar and opens the car end point. On other levels
	/// it opens the normal end point. For example, five Prisoner children need five calls.
	/// </summary>
	public	void EnemyDead(){
		EnemyCount--;
		print("EnemyDead");
		if (LevelNumber==10) {
			if(EnemyCount<=0)
			{
				HealthSlider.SetActive(false);
				EndCarPoint.SetActive(true);
			}
		}else if(EnemyCount<=0)
		{
			EndPoint.SetActive(true);
		}
	}
}
