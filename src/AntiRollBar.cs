/*
 * Works like an anti-roll bar between a left and a right wheel. Each physics step it measures how
 * far each grounded wheel's suspension is extended and pushes the two sides in opposite directions
 * by the difference.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour {
	public WheelCollider wheelL;
	public WheelCollider wheelR;
	public float antiRollVal = 5000.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		WheelHit hit;
		// Travel runs from 0 at full compression to 1 at full extension. A wheel with no ground
		// hit keeps 1.0.
		float travelL=1.0f;
		float travelR=1.0f;
		bool groundedL=wheelL.GetGroundHit(out hit);
		if(groundedL)
			travelL=(-wheelL.transform.InverseTransformPoint(hit.point).y - wheelL.radius)/wheelL.suspensionDistance;
		bool groundedR= wheelR.GetGroundHit(out hit);
		if(groundedR)
			travelR=(-wheelR.transform.InverseTransformPoint(hit.point).y - wheelR.radius)/wheelR.suspensionDistance;
		// With travelL 0.2 and travelR 0.6, this gives (0.2 - 0.6) * 5000 = -2000. The left wheel
		// is pushed up by 2000 and the right wheel down by 2000.
		float antiRollForce=(travelL-travelR)*antiRollVal;
		if(groundedL)
			GetComponent<Rigidbody>().AddForceAtPosition(wheelL.transform.up*-antiRollForce, wheelL.transform.position);
		if(groundedR)
			GetComponent<Rigidbody>().AddForceAtPosition(wheelR.transform.up*antiRollForce, wheelR.transform.position);
	}
}
