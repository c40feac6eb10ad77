using UnityEngine;

public class PlayerInside : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The enemy on the parent may shoot only while the Player stays in this trigger. The parent
	/// must have an AIenemyShoot component.
	/// </summary>
	void OnTriggerStay (Collider colObj) {
		if (colObj.tag == "Player") {
			transform.parent.GetComponent<AIenemyShoot>().canShoot=true;
		}
	}	

	void OnTriggerExit (Collider colObj) {
		if (colObj.tag == "Player") {
			transform.parent.GetComponent<AIenemyShoot>().canShoot=false;
		}
	}
}
