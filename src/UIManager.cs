using UnityEngine;

/// <summary>
/// Holds the in-game buttons and screens that the other scripts find through the object named
/// "UIManager".
/// </summary>
public class UIManager : MonoBehaviour {
	public GameObject InteractBtn;
	public GameObject AimBtn;
	public GameObject ShootBtn;
	public GameObject weaponBtn;
	public GameObject shieldBtn;
	public GameObject hint;
	public GameObject RadarCam;
	public GameObject LevelSuccessScreen;
	public GameObject LevelFailScreen;

	public void ShowLevelSuccess () {
		LevelSuccessScreen.SetActive (true);
	}

	public void ShowLevelFail () {
		LevelFailScreen.SetActive (true);
	}
}
