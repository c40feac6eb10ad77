/*
 * Mirrors the Animator's Attack1 flag into isHitting every frame, so WeaponHit only deals damage
 * during an attack. It also switches a patrolling enemy to chasing when the player enters its
 * sphere trigger.
 */
using UnityEngine;

public class IsHittingScript : MonoBehaviour {

	public bool isHitting;


	// Update is called once per frame
	void Update () {
		if (gameObject.tag == "Player") {
			if (GetComponent<Animator> ().GetBool ("Attack1")) {
				isHitting = true;

			} else {
				isHitting = false;
			}
		} else if (!GetComponent<NavAgentMove> ().isAnimal) {
			if (GetComponent<Animator> ().GetBool ("Attack1")) {
				isHitting = true;
			} else {
				isHitting = false;
			}
		}


	}
	void OnTriggerEnter ( Collider ColObj) {
		if (ColObj.CompareTag ("Player")) {
			// The sphere is switched off so this fires once. With isPatrol false, NavAgentMove
			// then chases FollowObject, or the player if none is set.
			gameObject.GetComponent<SphereCollider>().enabled=false;
			gameObject.GetComponent<NavAgentMove>().isPatrol=false;
			gameObject.GetComponent<NavAgentMove>().enabled=true;
		}
	}
}
