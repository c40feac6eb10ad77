/*
 * Deals damage when a weapon or hand trigger touches a character whose root carries a different
 * tag. Damage is fixed in Start from the owner's tag and hasBat: prisoners deal 8 or 5, the player
 * 20 or 10. It only lands while the owner's IsHittingScript reports an attack. A hit on a prisoner
 * also spawns a random particle, a blood effect and a random hit sound from the scene's
 * ParticleList object. Other animated objects just play a short GettingHit reaction.
 */
using UnityEngine;
using System.Collections;

public class WeaponHit : MonoBehaviour {

	AIEnemyHit parentHit;
	public bool hasBat;
	float healthDecValue;

	GameObject _particleList;
	public GameObject[] particlesList;

	// Use this for initialization
	void Start () {
		_particleList = GameObject.Find("ParticleList");

		// The owner's tag is read from the hierarchy root; weapons under any other root tag keep
		// healthDecValue 0.
		if(gameObject.transform.root.tag=="Prisoner") {
			parentHit = GetComponentInParent<AIEnemyHit>();
			if(hasBat) {
				healthDecValue=8;
			} else {
				healthDecValue=5;
			}
		} else if(gameObject.transform.root.tag=="Player") { 
			if(hasBat) {
				healthDecValue=20;
			} else {
				healthDecValue=10;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider CollisionObject) {
		// Ignores its own root and anything sharing its root tag, so weapons never hurt their own
		// side.
		if(CollisionObject.gameObject != gameObject.transform.root.gameObject){
			if (gameObject.transform.root.tag != CollisionObject.transform.root.tag) {
				if (CollisionObject.gameObject.tag == "Player") {
					print (CollisionObject.gameObject.name + healthDecValue);
					if (gameObject.transform.root.GetComponent<IsHittingScript>().isHitting && !CollisionObject.gameObject.GetComponent<HealthScript>().isDead) {
						CollisionObject.gameObject.GetComponent<HealthScript>().DecreaseHealth(healthDecValue);
					}
				} else if (CollisionObject.gameObject.tag == "Prisoner") {
					print (CollisionObject.gameObject.name + healthDecValue);
					if (gameObject.transform.root.GetComponent<IsHittingScript>().isHitting ) {
					if(!CollisionObject.gameObject.GetComponent<HealthScript>().isDead){
						// A prisoner struck by the player turns its NavAgentMove toward the
						// player.
						if (CollisionObject.gameObject.GetComponent<NavAgentMove>() && gameObject.transform.root.tag == "Player") {
							CollisionObject.gameObject.GetComponent<NavAgentMove>().FollowObject = gameObject.transform.root.gameObject;
						}
						
						CollisionObject.gameObject.GetComponent<HealthScript> ().DecreaseHealth (healthDecValue);
					}
						// The hit effect plays whenever the owner is attacking, even if the
						// prisoner is already dead.
						GettingHitEffect(CollisionObject);
					}
				} else if (CollisionObject.gameObject.GetComponent<Animator> ()) {
					// Any other object with an Animator shows GettingHit for 0.7 seconds. If it
					// also has PolicePrefatHit, it is sent after the attacker's root unless that
					// root is the player.
					if (CollisionObject.gameObject.GetComponent<PolicePrefatHit>()) {
						CollisionObject.gameObject.GetComponent<PolicePrefatHit>().StartHit(gameObject.transform.root.gameObject);
					}
					CollisionObject.gameObject.GetComponent<Animator> ().SetBool ("GettingHit", true);
					StartCoroutine (StopHit (CollisionObject.gameObject));
				}
			}
		}
	}

	IEnumerator StopHit (GameObject GO) {
		yield return new WaitForSeconds (0.7f);
		GO.GetComponent<Animator> ().SetBool ("GettingHit", false);
	}

	void GettingHitEffect (Collider col) {
		Vector3 colPos = new Vector3(col.transform.position.x,col.transform.position.y+2,col.transform.position.z);

		// Integer Random.Range gives indices 0 to 8 here and 0 to 2 for sounds, so particlesList
		// needs nine entries and soundList three.
		GameObject particle = _particleList.GetComponent<AssignPArticleList>().particlesList[Random.Range(0,9)].gameObject;
		GameObject bloodParticle = _particleList.GetComponent<AssignPArticleList>().bloodParticle;

		GameObject temp = Instantiate (particle, colPos, col.transform.rotation) as GameObject;
		GameObject tempBlood = Instantiate (bloodParticle, colPos, col.transform.rotation) as GameObject;

		_particleList.GetComponent<AssignPArticleList>().HitSound.clip = _particleList.GetComponent<AssignPArticleList>().soundList[Random.Range(0,3)];

		_particleList.GetComponent<AssignPArticleList>().HitSound.Play ();
		// Both spawned effects are removed after 3 seconds.
		Destroy (temp, 3.0f);
		Destroy (tempBlood, 3.0f);
	}
}
