using UnityEngine;
using System.Collections;

public class HintDisable : MonoBehaviour {
	public float disableTime=3f;
	/// <summary>
	/// OnEnable runs on every activation, so the hint hides itself disableTime seconds after each
	/// time it is shown.
	/// </summary>
	void OnEnable() {
		StartCoroutine (Disable ());
	}
	IEnumerator Disable() {
		yield return new WaitForSeconds (disableTime);
		gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
