/*
 * Gathers player input into public fields that other code reads. Movement axes come from the touch
 * controller, and pushing forward past 0.95 counts as running. While gliding, glider axes come
 * from device tilt. Button events set and clear the run, interact and shoot flags. The aim toggle
 * moves the interact and aim buttons between their starting positions and alternate anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUIController : MonoBehaviour {
	public	CharacterControl	Player;
	public	GameObject			attackBtn;
		 	bool				isBatActive;
	public	Sprite				punchAttack;
	public	Sprite				batAttack;
	public	TouchController		Controller;
	public	float				playerspeed;
	public	float				playerturn;
	public	bool				playerrun;
	public	bool				isInteracting;
	public	bool				playerrifleaim;
	public	bool				playershoot;
	public  float				gliderVertical;
	public  float				gliderHorizontal;
	public	UIManager			UIM;

	private	Vector3				InteractPos;
	private	Vector3				AimPos;
	public	Transform			NewInteractPos;
	public	Transform			NewAimPos;
	// Use this for initialization
	void Start () {
		UIM		=	GameObject.Find("UIManager").GetComponent<UIManager>();
		// The starting button positions are saved here so that turning aim off can put the buttons
		// back.
		InteractPos		=	UIM.InteractBtn.transform.position;
		AimPos			=	UIM.AimBtn.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if (Controller) {
			playerspeed		=	Controller.GetAxis("Vertical");
			// This is rewritten every frame while a controller is assigned, so it overrides
			// RunbtnDown and RunBtnUp.
			if(playerspeed>0.95f){
				playerrun = true;
			}
			else{
				playerrun = false;
			}
			playerturn		=	Controller.GetAxis("Horizontal");
		}

		if (Player.GetComponent<CharacterControl>().gliding) {
			// The 0.5 offset makes a device tilted to y = -0.5 read as zero vertical input.
			gliderVertical	= Input.acceleration.y+0.5f;
			gliderHorizontal	= Input.acceleration.x;
		}
	}

	void LateUpdate(){
		// Clearing the flag at the end of each frame turns interact into a short pulse, even while
		// the button is held.
		if (isInteracting) {
			isInteracting = false;
		}
	}
	public void RunbtnDown(){
		playerrun = true;
	}
	public void RunBtnUp(){
		playerrun = false;
	}
	public 	void InteractDown(){
		isInteracting = true;
	}
	public void InteractUp(){
		isInteracting = false;
	}

	public	void RifleAimToggle(){
		// The flag is read before it is flipped: true means aiming was on, so the buttons return
		// to their saved spots.
		if (playerrifleaim) {
			UIM.InteractBtn.transform.position	=	InteractPos;
			UIM.AimBtn.transform.position		=	AimPos;
		}else{
			UIM.InteractBtn.transform.position	=	NewInteractPos.position;
			UIM.AimBtn.transform.position		=	NewAimPos.position;		
		}
		playerrifleaim = !playerrifleaim;
	}

	void RemoveTween(){
		Destroy (UIM.InteractBtn.GetComponent<TweenPosition> ());
		Destroy (UIM.AimBtn.GetComponent<TweenPosition> ());
	}

	public	void ShootDown(){
		playershoot = true;
	}

	public	void ShootUp(){
		playershoot = false;
	}

	public	void GliderUp(){
	}
	
	public	void GliderDown(){
	}

	public	void GliderVerticalIdle(){
	}

	public	void GliderRight(){
	}

	public	void GliderLeft(){
	}
	
	public	void GliderHorizontalIdle(){
	}

	public	void	AttackWeaponDown(){
	}
	
	public 	void 	AttackWeaponUp(){
	}
	
	public	void	Attack1Down(){
	}
	
	public 	void 	Attack1Up(){
	}
	
	public 	void 	JumpBtnPressed(){
	}
	
	public 	void 	JumpBtnUp(){
	}
	
	public	void 	SneakToggle(){
	}
	
	public 	void	sneakUp(){
	}
	
	public	void 	WeaponTogDown(){
	}
	
	public 	void	WeaponTogUp(){
	}
	
	public	void 	ShieldBtnDown(){
	}
	
	public	void	ShieldBtnUp(){
	}
	
	public	void	ChangePlayerWeaponState(){
	}
}
