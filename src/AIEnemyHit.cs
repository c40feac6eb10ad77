using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy's attack, at most once per attackCoolDown and only while this component is enabled.
/// </summary>
public class AIEnemyHit : MonoBehaviour {
	public float attackCoolDown = 2f;
	float nextAttackTime;

	/// <summary>
	/// Holds the Animator's "Attack1" for half a cooldown, so IsHittingScript and the enemy's
	/// WeaponHit deal the hit.
	/// </summary>
	public void Attack () {
		if (CanAttack ()) {
			GetComponent<Animator> ().SetBool ("Attack1", true);
			StartCoroutine (EndAttack ());
		}
	}

	public void AnimalAttack () {
		if (CanAttack ()) {
			GetComponent<Animation> ().Play ("Attack");
		}
	}

	bool CanAttack () {
		if (!enabled || Time.time < nextAttackTime) {
			return false;
		}
		nextAttackTime = Time.time + attackCoolDown;
		return true;
	}

	IEnumerator EndAttack () {
		yield return new WaitForSeconds (attackCoolDown / 2);
		GetComponent<Animator> ().SetBool ("Attack1", false);
	}
}
