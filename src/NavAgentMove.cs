/*
 * Drives a NavMeshAgent each frame for three kinds of character. Patrollers wander between random
 * patrol points. Followers chase FollowObject, which defaults to the player, and attack through
 * AIEnemyHit once within stopping distance. Animals chase and attack the same way but use legacy
 * Animation clips. A non-police follower instead moves to wherever a mouse click's raycast lands.
 */
using UnityEngine;

public class NavAgentMove : MonoBehaviour {
	private NavMeshAgent agent;
	public GameObject FollowObject;
	public bool police;
	private Animator anim;
	private AIEnemyHit AIEnemH;
	public GameObject[] Wheels;

	public bool isPatrol;
	public GameObject[] PatrolPoints;
	public bool isAnimal;
	
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
		AIEnemH = GetComponent<AIEnemyHit> ();
		if (isPatrol) {
			// Integer Random.Range excludes its maximum, so only indices 0 to 2 are drawn and
			// PatrolPoints needs at least three entries.
			FollowObject=PatrolPoints[Random.Range(0,3)];
		}
	}

	// Update is called once per frame
	void Update () {
		if (!isAnimal) {
		if(isPatrol) {
			agent.SetDestination(FollowObject.transform.position);
			anim.SetBool("Walking",true);
			anim.SetFloat("AxisY",1f);
			// Within stoppingDistance plus 2, a new random point is picked, which may be the same
			// point again.
			if((Vector3.Distance(transform.position,FollowObject.transform.position)<=(agent.stoppingDistance+2))){
				FollowObject=PatrolPoints[Random.Range(0,3)];
			}
		} else {
				// Falls back to the player whenever the target is unset or has been destroyed.
				if(!FollowObject) {
					FollowObject=GameObject.FindGameObjectWithTag("Player");
				}
				if(!police){
					if(Input.GetMouseButtonDown(0)) {
						RaycastHit hit;
						Ray rayTemp = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(rayTemp,out hit)) {
							agent.SetDestination(hit.point);
						}
					}
				} else {
					if(FollowObject) {
						agent.SetDestination(FollowObject.transform.position);
					}
				}
		} 
		if (!isPatrol && FollowObject) {
				
				if(Vector3.Distance(FollowObject.transform.position,gameObject.transform.position)<=agent.stoppingDistance){

					if(FollowObject){
						transform.LookAt(FollowObject.transform);
					}
					
					// Reaching an object named Gangster retargets to the player and retags this
					// agent Prisoner. From then on HealthScript and WeaponHit treat it as a
					// prisoner.
					if(FollowObject.name=="Gangster"){
						print("IT IS GANGSTER");
						FollowObject=GameObject.FindWithTag("Player");
						gameObject.tag="Prisoner";
					}
					anim.SetBool("Walking",false);
					anim.SetFloat("AxisY",0f);
					AIEnemH.Attack();
					
				}else { 
					
					anim.SetBool("Walking",true);
					anim.SetFloat("AxisY",1f);
				} 
					
			}
		} else {
			if (FollowObject) {
				agent.SetDestination(FollowObject.transform.position);
			}
			
			if(FollowObject && Vector3.Distance(FollowObject.transform.position,gameObject.transform.position)<=agent.stoppingDistance){
				if(FollowObject){
					transform.LookAt(FollowObject.transform);
				}
				AIEnemH.AnimalAttack();
			}else { 
				
				// Out of range, the walk clip is played again every frame.
				GetComponent<Animation>().Play("walk");
			} 

		}
	}
}
