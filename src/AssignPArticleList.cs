using UnityEngine;

/// <summary>
/// Read by WeaponHit through the object named "ParticleList". particlesList needs at least 9
/// entries and soundList at least 3.
/// </summary>
public class AssignPArticleList : MonoBehaviour {
	public GameObject[] particlesList;
	public AudioClip[] soundList;
	public GameObject bloodParticle;
	public AudioSource HitSound;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
