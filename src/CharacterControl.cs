using UnityEngine;

/// <summary>
/// The open-world player's state: how it moves (driving, gliding, rifle) and which weapon it holds.
/// </summary>
public class CharacterControl : MonoBehaviour {
	public bool driving;
	public bool gliding;
	public bool rifleAiming;
	public bool usingRifle;
	public HeroUIController playerControls;
	public GameObject[] weapons;

	public void DisableAllWeapons () {
		foreach (GameObject weapon in weapons) {
			weapon.SetActive (false);
		}
	}

	public void EnableWeaponName (int weaponIndex) {
		weapons [weaponIndex].SetActive (true);
	}
}
