/*
 * When Player enters this trigger, stores the side number parsed from this object's name in static
 * RaftSide and shows the climb button. Leaving hides the button, but RaftSide keeps its value.
 */
using UnityEngine;

public class RaftCollider : MonoBehaviour
{
	public GameObject Player,ClimbBtn;
	public static int RaftSide=0;
	public bool ShowRadarItem=false;

	// Use this for initialization
	void Start ()
	{
		if(ShowRadarItem)
		{
			Player.GetComponent<Radar>().createRadarObjects(this.gameObject);
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.tag =="Player")
		{
			RaftSide = int.Parse(this.gameObject.name);
			ClimbBtn.SetActive(true);
		}
	}

	void OnTriggerExit (Collider col)
	{
		if(col.tag =="Player")
		{
			ClimbBtn.SetActive(false);
		}
	}
}
