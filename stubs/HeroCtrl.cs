// Stand-in for the hero-controller asset (outside code): HeroCtrl turns the touch buttons into the
// Animator flags that they name, and draws or holsters the sword; HeroCamera is only switched off.
using System;
using System.Collections;
using UnityEngine;

public class HeroCtrl : MonoBehaviour {
	[Serializable]
	public class Weapons {
		public GameObject sword_Hand;
		public GameObject sword_Holster;
	}

	public Weapons weapons = new Weapons();

	Animator anim { get { return GetComponent<Animator>(); } }

	public void Attack1Down () { anim.SetBool("Attack1", true); }
	public void Attack1Up () { anim.SetBool("Attack1", false); }
	public void AttackWeaponDown () { Attack1Down(); }
	public void AttackWeaponUp () { Attack1Up(); }
	public void JumpBtnPressed () { anim.SetBool("Jump", true); }
	public void JumpBtnUp () { anim.SetBool("Jump", false); }
	public void SneakToggle () { anim.SetBool("Sneak", !anim.GetBool("Sneak")); }
	public void sneakUp () {}
	public void InteractDown () { anim.SetBool("Interact", true); }
	public void InteractUp () { anim.SetBool("Interact", false); }
	public void WeaponTogDown () { DrawSword(!anim.GetBool("Sword")); }
	public void WeaponTogUp () {}

	IEnumerator NextWeapon () {
		yield return null;
		DrawSword(true);
	}

	public void StopPlayer () {
		foreach (string flag in new[] { "Attack1", "Jump", "Sneak", "Interact" }) anim.SetBool(flag, false);
	}

	void DrawSword (bool drawn) {
		anim.SetBool("Sword", drawn);
		if (weapons.sword_Hand) weapons.sword_Hand.SetActive(drawn);
		if (weapons.sword_Holster) weapons.sword_Holster.SetActive(!drawn);
	}
}

public class HeroCamera : MonoBehaviour {}
