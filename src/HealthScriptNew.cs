/*
 * Tracks health for the player and for enemies. Damage lowers currentHealth and starts a hit
 * animation that LateUpdate clears again. It also shrinks either a bar object's y scale for
 * Prisoner-tagged objects or the player's slider. When either reaches zero, Death sets isDead and
 * plays the death animation. An enemy then notifies the game manager and is destroyed two seconds
 * later; the player fails the level after the same delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class HealthScriptNew : MonoBehaviour {

	public	float 	MaxHealth = 100;
	public	float 	currentHealth = 100;
	public	bool	isDead;
	private	Animator 	anim;
	public 	GameObject	Bar;
	private	float			maxBarScale;
	private	GameManager		GM;
	private	float			decValue;
	public	Slider			PlayerSlider;

	// Use this for initialization
	void Start () {
		anim			= GetComponent<Animator>();
		GM				= GameObject.Find ("GameManager").GetComponent<GameManager> ();
		currentHealth	=	MaxHealth;
		// Non-player objects record the full bar height so that damage can shrink it in
		// proportion.
		if (gameObject.tag != "Player") {
			maxBarScale		=	Bar.transform.localScale.y;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate()
	{
		// Clearing the flag in LateUpdate, after the animator has run this frame, makes GettingHit
		// last a single frame.
		if (anim.GetBool ("GettingHit")) {
			anim.SetBool("GettingHit",false);
		}
	}

	public void DecreaseHealth(float value)
	{
		currentHealth 	-= 	value;
		print ("HEALTH"+currentHealth);
		PlayHitAnimation ();
		if (gameObject.tag == "Prisoner") {
			// With MaxHealth 100 and a full bar height of 2, 25 damage removes 0.5. The cut is
			// clamped to the bar's current height, so the scale never goes below zero.
			decValue		=	value/MaxHealth*maxBarScale;
			if(decValue > Bar.transform.localScale.y){
				decValue	=	Bar.transform.localScale.y;
			}
			Bar.transform.localScale	=	new Vector3(Bar.transform.localScale.x,Bar.transform.localScale.y-decValue,Bar.transform.localScale.z);
			if(Bar.transform.localScale.y<=0 && !isDead)
			{
				StartCoroutine(Death());
			}
		}else{
			PlayerSlider.value = currentHealth/MaxHealth;
			// The isDead check stops Death from starting again when more hits arrive during the
			// two-second wait.
			if(PlayerSlider.value<=0 && !isDead){
				StartCoroutine(Death());
			}
		}
	}
	
	public void PlayHitAnimation()
	{
		anim.SetBool ("GettingHit", true);
	}
	
	IEnumerator Death()
	{
		isDead = true;
		anim.SetBool("UsingRifle",false);
		anim.SetBool("Aiming",false);
		anim.SetBool("PersonDead",true);
		if (gameObject.tag == "Player") {
			print("TIME SCALE CHANGED");
			gameObject.GetComponent<CharacterControl>().rifleAiming		=	false;
			gameObject.GetComponent<CharacterControl>().usingRifle		=	false;
		}else
			GM.EnemyDead ();
		yield return new WaitForSeconds(2);
		if (gameObject.tag != "Player")
			Destroy (gameObject);
		else
			GM.LevelFail();
	}
}
