/*
 * Clears the four random idle bools on the Animator in the first physics step, then disables
 * itself, so it runs once each time it is enabled.
 */
using UnityEngine;

public class RandomIdleAnim : MonoBehaviour {

	int lastIndex = 1;
	float currentTime = 5.0f;

	void Start () {

	}
	void FixedUpdate () {
		gameObject.GetComponent<Animator>().SetBool("RandomIdle1",false);
		gameObject.GetComponent<Animator>().SetBool("RandomIdle2",false);
		gameObject.GetComponent<Animator>().SetBool("RandomIdle3",false);
		gameObject.GetComponent<Animator>().SetBool("RandomIdle4",false);
		this.enabled = false;
	}
}
