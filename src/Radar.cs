using UnityEngine;

/// <summary>
/// Puts a blip on each object that the radar camera should show.
/// </summary>
public class Radar : MonoBehaviour {
	public GameObject radarPrefab;

	/// <summary>
	/// The blip is a child of obj, so it follows obj and goes with it.
	/// </summary>
	public void createRadarObjects (GameObject obj) {
		GameObject blip = Instantiate (radarPrefab, obj.transform.position, obj.transform.rotation) as GameObject;
		blip.transform.parent = obj.transform;
	}
}
