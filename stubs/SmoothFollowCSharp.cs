// Stand-in for SmoothFollowCSharp, a shared camera script (outside code): each LateUpdate the camera
// stands distance behind its target at height above it, looking at it.
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour {
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate () {
		if (!target) return;
		Quaternion heading = Quaternion.Euler(0f, target.rotation.eulerAngles.y, 0f);
		transform.position = target.position - heading * Vector3.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
