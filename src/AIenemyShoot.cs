/*
 * Turns this enemy toward its target and fires the assigned shotgun at random intervals. It does
 * this only while shooting is enabled and the target exists and is alive. The animator's Aiming
 * flag is switched on or off each frame to match.
 */
using UnityEngine;

public class AIenemyShoot : MonoBehaviour {
	public 		bool 			canShoot;
	public 		GameObject 		FollowObject;
	public 		float 			speed;
	public 		float 			fireRate;
	private 	NavMeshAgent 	agent;
	private 	float 			shootTime;
	private 	Animator 		anim;
	public 		Shotgun 		Gun;

	// Use this for initialization
	void Start () {
		agent 	= GetComponent<NavMeshAgent> ();
		anim 	= GetComponent<Animator> ();
		anim.SetBool ("UsingRifle", true);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (canShoot && FollowObject && !FollowObject.GetComponent<HealthScriptNew> ().isDead) {
			anim.SetBool ("Aiming", true);
			Vector3 dir 		= 	FollowObject.transform.position - transform.position;
			float step 			=	speed * Time.deltaTime;
			Vector3	newDir 		=	Vector3.RotateTowards (transform.forward, dir, step, 0.0f);
			Debug.DrawRay (transform.position, newDir, Color.red);
			transform.rotation =Quaternion.LookRotation (newDir);

			if (shootTime <= Time.time) {
				
				// The next shot is due between fireRate and 1.5 times fireRate seconds from now.
				// With fireRate 2, the gap falls anywhere from 2 to 3 seconds.
				shootTime = Time.time + Random.Range (fireRate, fireRate * 1.5f);
				Gun.ShootRay ();
			}

		} else {
			anim.SetBool ("Aiming", false);
		}
	}
}
