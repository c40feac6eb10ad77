/*
 * Tracks health for the player, prisoners and animals. Max health and hit counts are set per level
 * from the difficulty and level number held by GeneratePrisoners. Damage shows on a scaled bar for
 * prisoners and on a UI slider for the player. WeaponHit calls DecreaseHealth; once the bar or
 * slider is already empty, the next hit starts the PrisonerDeath coroutine. That coroutine
 * disables AI and counts deaths in a static counter shared by all instances, then either ends the
 * game for the player or opens the level end once every prisoner is dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HealthScript : MonoBehaviour {

	public float MaxHealth = 100f;
	public float currentHealth = 100f;
	private Animator anim;
	public GameObject Bar;
	GeneratePrisoners GPrisoner;
	float maxBarScale;
	public bool isDead=false;


	/// <summary>
	/// Static, so every instance shares one count; it is reset only in callGameComplete and
	/// callGameOver, and otherwise persists across scene loads.
	/// </summary>
	public static int prisonerDeathCount=0;
	public int noOfHitstoDie;

	bool isHit;

	public Slider PlayerSlider;
	float decValue;
	void Start () {
		GPrisoner = GameObject.Find ("generatePrisons").GetComponent<GeneratePrisoners> ();
		print (GPrisoner.prisonersCount);
		anim = GetComponent<Animator>();
		// GPrisoner must be found first because the level switch reads its levelNumber, and this
		// must run before currentHealth is set so it copies the level's MaxHealth.
		SetValueToDecreaseWRTLevels();

		currentHealth = MaxHealth;
		// The bar's starting Y scale is kept as the full-health size that each hit is measured
		// against.
		maxBarScale = Bar.transform.localScale.y;
		if(gameObject.tag!="Player"){
			SetScaleOfBar();
		}
	}

	void SetValueToDecreaseWRTLevels () {
		print ("Game Level "+GeneratePrisoners.currentGameLevel);

		// The player always gets 100 health. Level numbers without a case, such as 9 or 10 on
		// Medium and Hard, keep the inspector values of MaxHealth and noOfHitstoDie.
		if (gameObject.tag == "Player") {
			MaxHealth = 100;
			noOfHitstoDie = 30;
		} else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Easy) {
			switch (GPrisoner.levelNumber) {
			case 1:
				noOfHitstoDie = 1;
				MaxHealth = 100;
				break;
			case 2:
				noOfHitstoDie = 2;
				MaxHealth = 100;
				break;
			case 3:
				noOfHitstoDie = 3;
				MaxHealth = 300;
				break;
			case 4:
				noOfHitstoDie = 3;
				MaxHealth = 100;
				break;
			case 5:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 6:
				noOfHitstoDie = 3;
				MaxHealth = 130;
				break;
			case 7:
				noOfHitstoDie = 3;
				MaxHealth = 130;
				break;

			case 8:
				noOfHitstoDie = 3;
				MaxHealth = 160;
				break;
			case 9:
				noOfHitstoDie = 3;
				MaxHealth = 160;
				break;
			case 10:
				noOfHitstoDie = 3;
				MaxHealth = 100;
				break;
			default:
				break;
				
			}
		} else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Medium) {
			switch (GPrisoner.levelNumber) {
			case 1:
				noOfHitstoDie = 1;
				MaxHealth = 70;
				break;
			case 2:
				noOfHitstoDie = 2;
				MaxHealth = 70;
				break;
			case 3:
				noOfHitstoDie = 3;
				MaxHealth = 130;
				break;
			case 4:
				noOfHitstoDie = 3;
				MaxHealth = 130;
				break;
			case 5:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 6:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 7:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 8:
				noOfHitstoDie = 3;
				MaxHealth = 180;
				break;
			
				
			}		
		} else if (GeneratePrisoners.currentGameLevel == GeneratePrisoners.GameLevel.Hard) {
			switch (GPrisoner.levelNumber) {
			case 1:
				noOfHitstoDie = 1;
				MaxHealth = 100;
				break;
			case 2:
				noOfHitstoDie = 2;
				MaxHealth = 100;
				break;
			case 3:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 4:
				noOfHitstoDie = 3;
				MaxHealth = 150;
				break;
			case 5:
				noOfHitstoDie = 3;
				MaxHealth = 180;
				break;
			case 6:
				noOfHitstoDie = 3;
				MaxHealth = 180;
				break;
			case 7:
				noOfHitstoDie = 3;
				MaxHealth = 180;
				break;
			case 8:
				noOfHitstoDie = 3;
				MaxHealth = 200;
				break;
			
				
			}	
		}

	}

	void OnCollisionEnter (Collision col) {
	}

public void DecreaseHealth (float value) {
		//if waiting for attack and person comes in front if it then also attacks an dthis condition is used thereby
		if(gameObject.tag!="Player" && GetComponent<NavAgentMove>().isAnimal && GetComponent<Animation>().clip.name == "Attack") {
			return;
		}
		currentHealth -= value;

		
		print ("HEALTH" + currentHealth);
		PlayHitAnimation ();
		if (gameObject.tag == "Prisoner") {
			// Emptiness is checked before this hit is applied. The hit that empties the bar only
			// shrinks it, and the next hit on an empty bar starts the death.
			if (Bar.transform.localScale.y <= 0) {
				if (gameObject.tag == "Player") {
					if (GPrisoner.CanDie && !isDead) {
						StartCoroutine (PrisonerDeath ());
					}
				} else if (!isDead) {
					StartCoroutine (PrisonerDeath ());
				}
			} else {
				// Example: with MaxHealth 150, full bar Y 1 and a 20 hit, decValue is 20/150,
				// about 0.133. If only 0.1 is left, it is clamped to 0.1 so the scale ends at
				// exactly 0.
				decValue = (value / MaxHealth) * maxBarScale;
				if (Bar.transform.localScale.y - decValue < 0) {
					decValue = Bar.transform.localScale.y;
				}
				Bar.transform.localScale = new Vector3 (Bar.transform.localScale.x, Bar.transform.localScale.y - decValue, Bar.transform.localScale.z);
			}
		} else if (gameObject.tag == "Player") {
			// As with the bar, the slider is checked before updating, and player death also needs
			// GPrisoner.CanDie. A 20 hit from 100 health sets the slider to 0.8.
			if(PlayerSlider.value<=0){
				if (gameObject.tag == "Player") {
					if (GPrisoner.CanDie && !isDead) {
						StartCoroutine (PrisonerDeath ());
					}
				} else if (!isDead) {
					StartCoroutine (PrisonerDeath ());
				}
			} else {
				PlayerSlider.value=(currentHealth/MaxHealth);
			}
		}
		
		if (GPrisoner.levelNumber >= 3 && !isHit) {
			isHit = true;
		}
	}

	void SetScaleOfBar () {
		decValue = Bar.transform.localScale.y / (noOfHitstoDie);
	}

	public void PlayHitAnimation () {
		if(gameObject.tag == "Player"){
			anim.SetBool ("GettingHit", true);
			// The GettingHit flag is cleared 0.1 seconds later by DisableHitAnimation; animals
			// play a legacy Animation clip instead.
			StartCoroutine ("DisableHitAnimation");
		}else if (!GetComponent<NavAgentMove> ().isAnimal) {
			anim.SetBool ("GettingHit", true);
			StartCoroutine ("DisableHitAnimation");
		} else {
			GetComponent<Animation>().Play("GettingHit");
		}
	}



	IEnumerator PrisonerDeath() {
		// Set first so later hits, which test isDead in DecreaseHealth and WeaponHit, cannot start
		// a second death.
		isDead = true;
		if(gameObject.tag == "Player"){
			anim.SetBool("PersonDead",true);

		}else if (!GetComponent<NavAgentMove> ().isAnimal) {
			GetComponent<NavAgentMove> ().enabled=false;
			anim.SetBool("PersonDead",true);
		} else {
			GetComponent<NavAgentMove> ().enabled=false;
			gameObject.GetComponent<AIEnemyHit>().enabled=false;
			GetComponent<Animation>().Play("Dead");
		}

		if (gameObject.tag == "Player") {
			print ("TIME SCALE CHANGED");
			// Slows the game to 30 percent speed and swaps the main camera for the player's
			// EndCam. The 3-second wait below runs on scaled time, so it lasts about 10 real
			// seconds.
			Time.timeScale = 0.3f;

			Camera.main.gameObject.SetActive (false);
			GameObject.Find ("Player").transform.FindChild ("EndCam").gameObject.SetActive (true);
		}
		int delayTime = 3;
		
		// The body's capsule is disabled at once so weapon triggers stop registering on it during
		// the wait.
		if (gameObject.GetComponent<CapsuleCollider> () && gameObject.tag != "Player") {
			gameObject.GetComponent<CapsuleCollider>().enabled=false;
		}
		yield return new WaitForSeconds (delayTime);
		if(gameObject.tag!="Player"){
			// Destroys the bar's parent, so Bar must sit under its own holder object.
			Destroy(Bar.transform.parent.gameObject);
			gameObject.GetComponent<AIEnemyHit>().enabled=false;
			prisonerDeathCount ++ ;
			GPrisoner.PrisonerCountText.text=prisonerDeathCount+" / "+GPrisoner.prisonersCount;
		
		}

		print("prisonerDeathCount"+prisonerDeathCount+"GPrisoner.prisonersCount"+GPrisoner.prisonersCount);
		if (gameObject.tag == "Player") {
			callGameOver ();
		} else if (prisonerDeathCount >= GPrisoner.prisonersCount) {
			GPrisoner.LevelEndCollider.SetActive(true);
		}

	}

	public void callGameComplete(){
		prisonerDeathCount = 0;
		GameObject.Find ("UIManager").GetComponent<UIManager> ().RadarCam.SetActive (false);
		StopPrisonersAttacking ();
		print("level selected "+PlayerPrefs.GetInt("LevelSelected",1) +" unlocked "+PlayerPrefs.GetInt("UnlockedLevel",1));
		if (Application.loadedLevelName != "New FightScene") {
			print("in htee");
			// Only outside that scene, and only while LevelSelected+4 exceeds UnlockedLevel.
			// Example: selected 2 and unlocked 5 gives 6 > 5, so unlocked becomes 6 and 50 coins
			// are added; at unlocked 6 nothing more is unlocked.
			if(PlayerPrefs.GetInt("LevelSelected",1)+4 > PlayerPrefs.GetInt("UnlockedLevel",1)){
				PlayerPrefs.SetInt("UnlockedLevel",PlayerPrefs.GetInt("UnlockedLevel",1)+1);
				Currency.UpdateCoins(50,false);
			} 
		}
		GameObject.Find ("UIManager").GetComponent<UIManager> ().ShowLevelSuccess ();
	}

	void callGameOver(){
		prisonerDeathCount = 0;
		GameObject.Find ("UIManager").GetComponent<UIManager> ().RadarCam.SetActive (false);
		StopPrisonersAttacking ();
		GameObject.Find ("UIManager").GetComponent<UIManager> ().ShowLevelFail ();
	}

	IEnumerator EnableAttacking() {
		yield return new WaitForSeconds (2.0f);
		GameObject[] prisList = GameObject.FindGameObjectsWithTag("Prisoner");
		foreach(GameObject obj in prisList) {
			if(obj.GetComponent<NavAgentMove>()){
				obj.GetComponent<NavAgentMove>().enabled=true;
			}
		}
	}

	void StopPrisonersAttacking() {
		// Stops the player through HeroCtrl and disables AIEnemyHit on every object tagged
		// Prisoner, so each of them must carry that component.
		GameObject.FindGameObjectWithTag ("Player").GetComponent<HeroCtrl> ().StopPlayer ();
		GameObject[] prisList = GameObject.FindGameObjectsWithTag("Prisoner");
		foreach(GameObject obj in prisList) {
			obj.GetComponent<AIEnemyHit>().enabled=false;
		}
	}

	IEnumerator DisableHitAnimation () {
		// 0.1 seconds of scaled time, so the wait stretches while the game is slowed after the
		// player's death.
		yield return new WaitForSeconds (0.1f);
		anim.SetBool ("GettingHit", false);
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
