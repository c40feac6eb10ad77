using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for a fight level: the objects that the scripts find by name and tag, built
/// under Host.Load as the level's scene would hold them. The enemies' prefabs are inactive templates.
/// </summary>
public class FightScene {
	public GameObject Player, PrisonerPrefab, PolicePrefab, Gangster, LevelEndCollider, Arrow;
	public GameObject PlayerBat, SuccessScreen, FailScreen;
	public GeneratePrisoners Generator;
	public HeroUIControllerOld Buttons;
	public UIManager UI;
	public Text Counter;
	public Slider PlayerSlider;

	public static GameObject Make (string name, Transform parent = null, string tag = "Untagged", bool active = true) {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	static T Weapon<T> (string name, Transform parent, bool hasBat) where T : Collider, new() {
		GameObject go = Make(name, parent);
		go.AddComponent<WeaponHit>().hasBat = hasBat;
		return go.AddComponent<T>();
	}

	static GameObject Bar (Transform parent) {
		return Make("Bar", Make("HealthBar", parent).transform);
	}

	public static FightScene Build (int levelNumber) {
		FightScene s = new FightScene();
		Host.Load(() => s.Create(levelNumber));
		return s;
	}

	void Create (int levelNumber) {
		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		UI = Make("UIManager").AddComponent<UIManager>();
		UI.weaponBtn = Make("weaponBtn", UI.transform);
		UI.shieldBtn = Make("shieldBtn", UI.transform);
		UI.hint = Make("hint", UI.transform, "Untagged", false);
		UI.RadarCam = Make("RadarCam", UI.transform);
		UI.LevelSuccessScreen = SuccessScreen = Make("LevelSuccess", UI.transform, "Untagged", false);
		UI.LevelFailScreen = FailScreen = Make("LevelFail", UI.transform, "Untagged", false);
		Counter = Make("PrisonerCount", UI.transform).AddComponent<Text>();
		PlayerSlider = Make("PlayerHealth", UI.transform).AddComponent<Slider>();
		PlayerSlider.value = 1f;

		Player = Make("Player", null, "Player");
		Player.AddComponent<Animator>();
		HeroCtrl hero = Player.AddComponent<HeroCtrl>();
		ActiveWeapon weapon = Player.AddComponent<ActiveWeapon>();
		PlayerBat = Make("Bat", Player.transform, "Untagged", false);
		PlayerBat.AddComponent<SphereCollider>();
		PlayerBat.AddComponent<WeaponHit>().hasBat = true;
		GameObject holster = Make("BatHolster", Player.transform);
		holster.AddComponent<MeshRenderer>().enabled = false;
		weapon.weaponArray = new[] { PlayerBat };
		weapon.weaponHolsterArray = new[] { holster };
		weapon.handColliders = new[] { Weapon<CapsuleCollider>("Hand", Player.transform, false).gameObject };
		weapon.Shield = Make("Shield", Player.transform, "Untagged", false);
		HealthScript health = Player.AddComponent<HealthScript>();
		health.Bar = Bar(Player.transform);
		health.PlayerSlider = PlayerSlider;
		Player.AddComponent<IsHittingScript>();
		Player.AddComponent<Radar>().radarPrefab = Make("RadarBlip");
		Player.AddComponent<CapsuleCollider>();
		Make("EndCam", Player.transform, "Untagged", false).AddComponent<Camera>();

		Buttons = Make("Controls").AddComponent<HeroUIControllerOld>();
		Buttons.Player = hero;
		Buttons.attackBtn = Make("AttackBtn", Buttons.transform);
		Buttons.attackBtn.AddComponent<Image>();
		Buttons.punchAttack = new Sprite { name = "punch" };
		Buttons.batAttack = new Sprite { name = "bat" };

		GameObject[] patrolPoints = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			Make("PrisonerPosition" + i, null, "PrisonerPosition").transform.position = new Vector3(10f, 0f, 10f * (i - 1));
			patrolPoints[i] = Make("PatrolPoint" + i);
			patrolPoints[i].transform.position = new Vector3(20f, 0f, 10f * (i - 1));
		}
		PrisonerPrefab = Enemy("Prisoner", "Prisoner");
		PrisonerPrefab.AddComponent<HealthScript>().Bar = Bar(PrisonerPrefab.transform);
		PrisonerPrefab.AddComponent<RandomIdleAnim>().enabled = false;
		PrisonerPrefab.GetComponent<NavAgentMove>().PatrolPoints = patrolPoints;
		ActiveWeapon enemyWeapon = PrisonerPrefab.AddComponent<ActiveWeapon>();
		enemyWeapon.handColliders = new[] { Weapon<CapsuleCollider>("Hand", PrisonerPrefab.transform, false).gameObject };
		enemyWeapon.BatWeapon = Weapon<SphereCollider>("Bat", PrisonerPrefab.transform, true).gameObject;
		enemyWeapon.BatWeapon.SetActive(false);
		PrisonerPrefab.AddComponent<SphereCollider>().radius = 8f;

		PolicePrefab = Enemy("Police", "Police");
		PolicePrefab.GetComponent<NavAgentMove>().police = true;
		PolicePrefab.AddComponent<PolicePrefatHit>();
		PolicePrefab.AddComponent<HeroCamera>();
		PolicePrefab.AddComponent<HeroCtrl>();
		Make("PlayerCamera", PolicePrefab.transform);
		Make("PlayerUI", PolicePrefab.transform);
		Gangster = Enemy("Gangster", "Untagged");

		AssignPArticleList effects = Make("ParticleList").AddComponent<AssignPArticleList>();
		effects.particlesList = new GameObject[9];
		for (int i = 0; i < 9; i++) effects.particlesList[i] = Make("Particle" + i);
		effects.bloodParticle = Make("Blood");
		effects.soundList = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		effects.HitSound = effects.gameObject.AddComponent<AudioSource>();

		LevelEndCollider = Make("LevelEndCollider", null, "Untagged", false);
		LevelEndCollider.transform.position = new Vector3(0f, 0f, 30f);
		LevelEndCollider.AddComponent<SphereCollider>().isTrigger = true;
		Arrow = Make("Arrow", Player.transform, "Untagged", false);
		LevelEndCollider.AddComponent<GameEndCollider>().Arrow = Arrow;

		Generator = Make("generatePrisons").AddComponent<GeneratePrisoners>();
		Generator.levelNumber = levelNumber;
		Generator.Player = Player;
		Generator.prisoner = PrisonerPrefab;
		Generator.policeMan = PolicePrefab;
		Generator.Gangster = Gangster;
		Generator.PrisonerCountText = Counter;
		Generator.LevelEndCollider = LevelEndCollider;
	}

	// An inactive enemy template: it walks, attacks and shows when it is hit.
	static GameObject Enemy (string name, string tag) {
		GameObject enemy = Make(name, null, tag, false);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
		enemy.AddComponent<AIEnemyHit>();
		enemy.AddComponent<NavAgentMove>();
		enemy.AddComponent<IsHittingScript>();
		enemy.AddComponent<CapsuleCollider>();
		return enemy;
	}

	public GameObject[] Prisoners () {
		return GameObject.FindGameObjectsWithTag("Prisoner");
	}
}
