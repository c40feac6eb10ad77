using UnityEngine;

public class CostumeChanger : MonoBehaviour {
	public Texture[] costumes;

	// Use this for initialization
	void Start () {
		// SelectedCostume is 1-based; value 1 picks costumes[0]. A value of 0 or above the array
		// length throws.
		GetComponent<SkinnedMeshRenderer>().material.mainTexture 	=  costumes[PlayerPrefs.GetInt("SelectedCostume",1) - 1];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
