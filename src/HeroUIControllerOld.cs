/*
 * Forwards on-screen button events to the player's controller. Each frame it keeps the attack
 * button's sprite in line with the animator's Sword flag. The shield buttons set blocking on both
 * the animator and the ActiveWeapon component. Weapon switching is throttled by disabling the
 * pressing button for one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroUIControllerOld : MonoBehaviour {
	public HeroCtrl 	Player;
	[HideInInspector]
	public bool			isInteracting;
	public GameObject	attackBtn;
	bool				isBatActive;
	public Sprite		punchAttack;
	public Sprite		batAttack;

	private Animator pAnim;
	private Image	img;
	Button ToggleBtn;

	// Use this for initialization
	void Start () {
		pAnim	= Player.GetComponent<Animator> ();
		img = attackBtn.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the sprite follows any weapon change made elsewhere.
		if (pAnim.GetBool ("Sword")) {
			img.sprite = batAttack;
		} else {
			img.sprite = punchAttack;
		}
	}
	
	public void	AttackWeaponDown(){
		Player.AttackWeaponDown ();
	}
	
	public void AttackWeaponUp(){
		Player.AttackWeaponUp ();
	}
	
	public void	Attack1Down(){
		Player.Attack1Down ();
	}
	
	public void Attack1Up(){
		Player.Attack1Up ();
	}

	public 	void JumpBtnPressed(){
		Player.JumpBtnPressed ();		
	}

	public 	void JumpBtnUp(){
		Player.JumpBtnUp ();		
	}

	public	void SneakToggle(){
		Player.SneakToggle ();
	}

	public void sneakUp(){
		Player.sneakUp ();
	}

	public 	void InteractDown(){
		Player.InteractDown ();
		// Also keeps a local interact flag for other readers. It stays set until the button is
		// released.
		isInteracting = true;
	}

	public void InteractUp(){
		Player.InteractUp ();
		isInteracting = false;
	}

	public	void WeaponTogDown(){
		Player.WeaponTogDown ();
	}

	public void WeaponTogUp(){
		Player.WeaponTogUp ();
	}

	public 	void ShieldBtnDown(){
		Player.gameObject.GetComponent<Animator> ().SetBool ("isBlocking", true);
		Player.gameObject.GetComponent<ActiveWeapon> ().isShieldActive = true;
	}

	public void ShieldBtnUp(){
		Player.gameObject.GetComponent<Animator> ().SetBool ("isBlocking", false);
		Player.gameObject.GetComponent<ActiveWeapon> ().isShieldActive = false;
	}

	IEnumerator wait()
	{
		yield return new WaitForSeconds(1);
		ToggleBtn.interactable = true;
	}

	/// <summary>
	/// The coroutine waits before touching ToggleBtn, so the button is disabled now and re-enabled
	/// a second later. Because ToggleBtn is one shared field, a different sender within that second
	/// takes over the re-enable.
	/// </summary>
	public void ChangePlayerWeaponState(Button Sender){
		ToggleBtn = Sender;
		Player.gameObject.GetComponent<ActiveWeapon> ().ChangePlayerWeaponState();
		StartCoroutine (wait ());
		ToggleBtn.interactable = false;
	}
}
