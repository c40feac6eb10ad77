using UnityEngine;

public class PolicePrefatHit : MonoBehaviour {
	GameObject FollowObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Hits whose weapon root is the player are ignored. Any other attacker becomes the chase
	/// target and movement is switched on.
	/// </summary>
	public void StartHit(GameObject followObj) {
		if(followObj.tag!="Player") { 
			GetComponent<NavAgentMove>().FollowObject=followObj;
			GetComponent<NavAgentMove>().enabled=true;
		}
	}
}
