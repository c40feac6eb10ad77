/*
 * Picks the melee weapon and its holster from two parallel arrays using the stored 1-based
 * selection, then hands both to the HeroCtrl on the same object. The state methods decide which
 * hit source is live, the bare hands or the weapon, by enabling or disabling their colliders and
 * WeaponHit components. Each call flips the shared isWeaponActive flag, so repeated player calls
 * swap back and forth.
 */
using UnityEngine;

public class ActiveWeapon : MonoBehaviour {
	
	bool isPlayer;
	bool isWeaponActive;
	Animator anim;

	public GameObject BatWeapon;
	public GameObject BatWeaponHolster;
	bool hasBAT;
	public GameObject[] handColliders;
	public GameObject Shield;
	public bool isShieldActive;

	public GameObject[] weaponArray;
	public GameObject[] weaponHolsterArray;

	// needed for selecting weapons
	public int currentWeapon;

	void Awake () {

		anim = GetComponent<Animator>();
		if(gameObject.tag=="Player"){
			isPlayer=true;
		} else {
			isPlayer=false;
		}
        // The stored value is 1-based and defaults to 1, so subtracting one gives an index: a
        // stored 3 selects weaponArray[2]. weaponHolsterArray must have an entry at that same
        // index.
        currentWeapon = PlayerPrefs.GetInt("SelectedMelee", 1)-1;
		
		if (weaponArray.Length > 0) {
			BatWeapon = weaponArray [currentWeapon];
			BatWeaponHolster = weaponHolsterArray [currentWeapon];
			// assigning the weapons to hero controller
			gameObject.GetComponent<HeroCtrl>().weapons.sword_Hand=BatWeapon;
			gameObject.GetComponent<HeroCtrl>().weapons.sword_Holster=BatWeaponHolster;
		}
	}

	public void ChangeEnemyWeaponState () {
			BatWeapon.SetActive (true);
			anim.SetBool ("Sword", true);
			// The flag is inverted here, but the hand colliders below are switched off whatever
			// its value.
			isWeaponActive = !isWeaponActive;
			
			foreach (GameObject hc in handColliders) {
				hc.GetComponent<CapsuleCollider> ().enabled = false;
				hc.GetComponent<WeaponHit> ().enabled = false;
			}
	}

	public void ChangePlayerWeaponState () {
			foreach (GameObject hc in handColliders) {
				// Hands and weapon always get opposite states. With isWeaponActive false, the hand
				// colliders are disabled and the weapon's collider is enabled. The flag then
				// becomes true, so the next call reverses this.
				hc.GetComponent<CapsuleCollider> ().enabled = isWeaponActive;
				hc.GetComponent<WeaponHit> ().enabled = isWeaponActive;
			}

			BatWeapon.GetComponent<Collider> ().enabled = !isWeaponActive;
			BatWeapon.GetComponent<WeaponHit> ().enabled = !isWeaponActive;

			isWeaponActive = !isWeaponActive;
	}

	public void ShowShield () {
		Shield.SetActive (true);
	}

	public void ShowWeapon () {
		BatWeaponHolster.GetComponent<MeshRenderer> ().enabled = true;
	}
}
