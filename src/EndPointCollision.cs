using UnityEngine;

/// <summary>
/// Locates the GameManager at start; the trigger handler takes no action.
/// </summary>
public class EndPointCollision : MonoBehaviour {

	private GameManager		GM;
	private	bool			isGliderInside;

	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider colObj)
	{
	}

}
