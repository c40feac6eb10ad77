using UnityEngine;

public class GateOpen : MonoBehaviour {
	public Animator GateAnim;
	void OnTriggerEnter (Collider col) {
		if(col.tag=="Player") {
			GateAnim.enabled=true;
			// Turning the trigger off starts the gate animation only once.
			gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
