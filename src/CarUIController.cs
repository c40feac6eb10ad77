/*
 * Holds car touch input as plain values that button events write: accelValue and steerValue, each
 * -1, 0 or 1, plus a brake flag. While the player is not driving, the brake flag is forced on
 * every frame.
 */
using UnityEngine;

public class CarUIController : MonoBehaviour {
	public GameManager 	GM;
	[HideInInspector]
	public float		accelValue;
	[HideInInspector]
	public float		steerValue;
	[HideInInspector]
	public bool			isBrake;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!GM.Player.GetComponent<CharacterControl>().driving) {
			isBrake=true;
		}
	}

	public void AccelerateDown()
	{
		accelValue = 1;
	}

	public void AccelerateUp()
	{
		accelValue = 0;
	}

	public void BrakeDown()
	{
		if(GM.Player.GetComponent<CharacterControl>().driving)
			accelValue = -1;
	}
	
	public void BrakeUp()
	{
		// Releasing the brake only clears the flag while driving, so the forced brake from Update
		// stays on otherwise.
		if (GM.Player.GetComponent<CharacterControl>().driving) {
			isBrake = false;
			accelValue = 0;
		}
	}

	public void SteerLeft()
	{
		steerValue = -1;
	}
	
	public void SteerRight()
	{
		steerValue = 1;
	}

	public void SteerIdle()
	{
		steerValue = 0;
	}
}
