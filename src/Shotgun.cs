using UnityEngine;

/// <summary>
/// An enemy's gun: each shot is a ray straight ahead that hurts whatever HealthScriptNew it hits.
/// </summary>
public class Shotgun : MonoBehaviour {
	public float range = 100f;
	public float damage = 10f;

	public void ShootRay () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, range)) {
			HealthScriptNew health = hit.transform.GetComponent<HealthScriptNew> ();
			if (health) {
				health.DecreaseHealth (damage);
			}
		}
	}
}
