/*
 * Exercises the open-world gameplay scripts: GameManager's level setup, objectives and win or fail
 * flow, plus combat, health, touch and car controls, fuel stops, the anti-roll bar, the raft, the
 * gate and mouse look. World stores LevelSelected, loads build index 2 and builds the whole scene
 * GameManager expects, then steps once so start-up code has placed the player and chosen the
 * weapon. The smaller tests build only the objects one script needs. They drive those objects with
 * Host.Step and Host.Run, Host.Trigger for collider events, and Host.SetAxis or Host.Tilt for
 * input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest {
	// The open-world scene (build index 2) as GameManager finds it: ten levels, each with a
	// start, an end point, two enemies and car points.
	static GameManager World (int level) {
		// The pref is written before the load so the start-up step sees the chosen level.
		PlayerPrefs.SetInt("LevelSelected", level);
		Application.LoadLevel(2);
		GameManager gm = null;
		Host.Load(() => {
			UIManager ui = Make("UIManager").AddComponent<UIManager>();
			ui.InteractBtn = Make("InteractBtn", ui.transform);
			ui.AimBtn = Make("AimBtn", ui.transform);
			ui.ShootBtn = Make("ShootBtn", ui.transform);
			ui.LevelSuccessScreen = Off("Success", ui.transform);
			ui.LevelFailScreen = Off("Fail", ui.transform);
			gm = Make("GameManager").AddComponent<GameManager>();
			gm.UI_Manager = ui;
			gm.Player = Make("Player", null, "Player");
			CharacterControl control = gm.Player.AddComponent<CharacterControl>();
			control.weapons = new[] { Make("Axe"), Make("Pistol"), Make("Rifle") };
			gm.Player.AddComponent<Radar>().enabled = false;
			gm.Player.AddComponent<Animator>();
			gm.Player.AddComponent<HealthScriptNew>().PlayerSlider = Make("PlayerSlider").AddComponent<Slider>();
			gm.Player.AddComponent<CapsuleCollider>();
			HeroUIController controls = Make("Controls").AddComponent<HeroUIController>();
			controls.Player = control;
			controls.Controller = controls.gameObject.AddComponent<TouchController>();
			controls.NewInteractPos = Make("NewInteractPos").transform;
			controls.NewAimPos = Make("NewAimPos").transform;
			control.playerControls = controls;
			(gm.MainCamera = Make("Main Camera", null, "MainCamera")).AddComponent<Camera>();
			gm.CarCamera = Off("CarCamera");
			(gm.GliderCam = Off("GliderCam")).AddComponent<Camera>();
			gm.GliderCam.AddComponent<SmoothFollowCSharp>();
			gm.GliderCamTarget = Make("GliderCamTarget");
			gm.PlayerUI = Make("PlayerUI");
			gm.CarUI = Off("CarUI");
			gm.GliderUI = Off("GliderUI");
			gm.RadarThings = Off("RadarThings");
			gm.HealthSlider = Off("HealthSlider");
			gm.briefText = Make("Brief").AddComponent<Text>();
			(gm.Car = Make("Car")).AddComponent<Rigidbody>();
			(gm.carControls = Make("CarControls").AddComponent<CarUIController>()).GM = gm;
			// Levels start inactive and the chosen one is expected to be switched on; Start and
			// CarStartPos sit at i + 1 on x and z, so level 2 puts the player at x = 2 and the car
			// at z = 2.
			gm.Levels = new GameObject[10];
			for (int i = 0; i < 10; i++) {
				Transform root = (gm.Levels[i] = Make("Level" + (i + 1), null, "Untagged", false)).transform;
				Make("Start", root).transform.position = new Vector3(i + 1, 0f, 0f);
				// The end point starts hidden; the objectives reveal it.
				Make("EndPoint", root, "EndPoint", false);
				Make("Enemy1", root, "Prisoner");
				Make("Enemy2", root, "Prisoner");
				Off("EndCarPoint", root);
				Make("CarStartPos", root).transform.position = new Vector3(0f, 0f, i + 1);
			}
		});
		Host.Step();
		return gm;
	}

	static CharacterControl Control (GameManager gm) { return gm.Player.GetComponent<CharacterControl>(); }

	/// <summary>
	/// Active flags of the axe, pistol and rifle, in that order.
	/// </summary>
	static bool[] Weapons (GameManager gm) {
		GameObject[] weapons = Control(gm).weapons;
		return new[] { weapons[0].activeSelf, weapons[1].activeSelf, weapons[2].activeSelf };
	}

	[Fact]
	public void W1_LevelSetup () {
		// Level 2 starts with only the axe out, the aim and shoot buttons hidden and a brief
		// naming two trees.
		GameManager gm = World(2);
		Assert.Equal(2f, gm.Player.transform.position.x);
		Assert.Equal(2f, gm.Car.transform.position.z);
		Assert.True(gm.Levels[1].activeSelf);
		Assert.Equal(new[] { true, false, false }, Weapons(gm));
		Assert.False(gm.UI_Manager.AimBtn.activeSelf || gm.UI_Manager.ShootBtn.activeSelf);
		Assert.Equal("Cut Down 2 Trees to complete the level", gm.briefText.text);
		Assert.Equal(GameManager.GameState.InGame, gm.gameState);

		// Level 8 is expected to start with the pistol and show the radar and health slider; with
		// SelectedWeapon 2, level 10 starts with the rifle instead.
		gm = World(8);
		Assert.Equal(new[] { false, true, false }, Weapons(gm));
		Assert.True(gm.RadarThings.activeSelf && gm.HealthSlider.activeSelf && gm.Player.GetComponent<Radar>().enabled);
		PlayerPrefs.SetInt("SelectedWeapon", 2);
		gm = World(10);
		Assert.Equal(new[] { false, false, true }, Weapons(gm));
		Assert.Equal("Kill 3 Policemen and then Drive to the End", gm.briefText.text);
	}

	[Fact]
	public void W2_PlayerModeView () {
		GameManager gm = World(6);
		CharacterControl control = Control(gm);
		// Driving switches to the car camera and UI and cuts the main camera's far clip plane to
		// 1.
		control.driving = true;
		Host.Step();
		Assert.True(gm.CarCamera.activeSelf && gm.CarUI.activeSelf && !gm.PlayerUI.activeSelf);
		Assert.Equal(1f, gm.MainCamera.GetComponent<Camera>().farClipPlane);

		control.driving = false;
		// Gliding takes two steps before the glider camera settles at y = 42.1 with its target at
		// y = 40.
		control.gliding = true;
		gm.GliderCamTarget.transform.position = new Vector3(5f, 40f, 0f);
		Host.Step();
		Host.Step();
		Assert.True(gm.GliderCam.activeSelf && gm.GliderUI.activeSelf && !gm.CarUI.activeSelf);
		Assert.Equal(42.1f, gm.GliderCam.transform.position.y, 3);

		// Leaving both modes restores the far clip plane to 1000 and the on-foot view.
		control.gliding = false;
		Host.Step();
		Assert.Equal(1000f, gm.MainCamera.GetComponent<Camera>().farClipPlane);
		Assert.True(gm.PlayerUI.activeSelf && !gm.CarCamera.activeSelf && !gm.GliderCam.activeSelf);
	}

	[Fact]
	public void W3_Objectives () {
		// Coins 5 and UnlockedLevel 5 set the baseline for the success rewards checked below.
		PlayerPrefs.SetInt("Coins", 5);
		PlayerPrefs.SetInt("UnlockedLevel", 5);
		GameManager gm = World(2);
		// Level 2 needs two tree cuts before the end point shows.
		gm.TreeCut();
		Assert.False(gm.EndPoint.activeSelf);
		gm.TreeCut();
		Assert.True(gm.EndPoint.activeSelf);

		gm = World(8);
		// Level 8 needs two enemy deaths, and a robbery alone is not enough; level 9 shows the end
		// point after one robbery.
		gm.EnemyDead();
		gm.RobPlaceDone();
		Assert.False(gm.EndPoint.activeSelf);
		gm.EnemyDead();
		Assert.True(gm.EndPoint.activeSelf);
		gm = World(9);
		gm.RobPlaceDone();
		Assert.True(gm.EndPoint.activeSelf);
		gm = World(10);
		// Level 10 instead opens its EndCarPoint after two kills and hides the health slider,
		// keeping the end point hidden.
		gm.EnemyDead();
		gm.EnemyDead();
		Assert.True(gm.CurrentLevelObject.transform.FindChild("EndCarPoint").gameObject.activeSelf && !gm.HealthSlider.activeSelf);
		Assert.False(gm.EndPoint.activeSelf);

		// LevelSuccess is expected to zero the vertical axis, show the success screen, raise
		// UnlockedLevel from 5 to 6 and add 50 coins (5 to 55).
		Host.SetAxis("Vertical", 1f);
		gm.LevelSuccess();
		Assert.Equal(0f, Input.GetAxis("Vertical"));
		Assert.True(gm.UI_Manager.LevelSuccessScreen.activeSelf && gm.gameState == GameManager.GameState.LevelSuccess);
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(55, Currency.GetCoinAmount());
		gm = World(1);
		// Winning level 1 leaves UnlockedLevel at 6.
		gm.LevelSuccess();
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
		gm.LevelFail();
		Assert.True(gm.UI_Manager.LevelFailScreen.activeSelf && gm.gameState == GameManager.GameState.LevelFail);
	}

	[Fact]
	public void W4_GunFight () {
		GameManager gm = World(8);
		// The player is at the origin and the shooter at z = -5, inside the 10-unit trigger
		// sphere.
		gm.Player.transform.position = Vector3.zero;
		GameObject enemy = Make("Shooter");
		Animator anim = enemy.AddComponent<Animator>();
		AIenemyShoot shoot = enemy.AddComponent<AIenemyShoot>();
		Collider body = gm.Player.GetComponent<Collider>();
		shoot.FollowObject = gm.Player;
		shoot.speed = 1f;
		shoot.fireRate = 2f;
		shoot.Gun = Make("Gun", enemy.transform).AddComponent<Shotgun>();
		Collider zone = Make("Zone", enemy.transform).AddComponent<SphereCollider>();
		zone.radius = 10f;
		zone.gameObject.AddComponent<PlayerInside>();
		enemy.transform.position = new Vector3(0f, 0f, -5f);
		HealthScriptNew player = gm.Player.GetComponent<HealthScriptNew>();
		Host.Step();
		// While the player stays in the zone the shooter aims, and six seconds are expected to
		// leave health between 70 and 80; leaving the zone stops aiming and damage.
		Host.Trigger("OnTriggerStay", zone, body);
		Host.Run(6f);
		Assert.InRange(player.currentHealth, 70f, 80f);
		Assert.True(anim.GetBool("Aiming"));
		Host.Trigger("OnTriggerExit", zone, body);
		float health = player.currentHealth;
		Host.Run(6f);
		Assert.Equal(health, player.currentHealth);
		Assert.False(anim.GetBool("Aiming"));

		// Moving the player sideways turns the shooter towards it; the yaw is checked to the
		// nearest degree.
		gm.Player.transform.position = new Vector3(5f, 0f, -5f);
		Host.Trigger("OnTriggerStay", zone, body);
		Host.Run(0.5f);
		Assert.Equal(28.6f, shoot.transform.rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void W5_GunLevelHealth () {
		GameManager gm = World(8);
		// An enemy tagged Prisoner, with its health bar at height 2.
		GameObject enemy = Make("Guard", null, "Prisoner");
		Animator anim = enemy.AddComponent<Animator>();
		HealthScriptNew health = enemy.AddComponent<HealthScriptNew>();
		health.Bar = Make("Bar", enemy.transform);
		health.Bar.transform.localScale = new Vector3(1f, 2f, 1f);
		Host.Step();
		// 25 damage drops the bar from 2 to 1.5, a quarter off, and GettingHit lasts only until
		// the next step.
		health.DecreaseHealth(25f);
		Assert.Equal(1.5f, health.Bar.transform.localScale.y);
		Assert.True(anim.GetBool("GettingHit"));
		Host.Step();
		Assert.False(anim.GetBool("GettingHit"));
		// 80 more damage kills the enemy; its object is expected to be gone about 2 s later.
		health.DecreaseHealth(80f);
		Assert.True(health.isDead && anim.GetBool("PersonDead"));
		gm.EnemyDead();
		Assert.True(gm.EndPoint.activeSelf);
		Host.Run(2.1f);
		Assert.False(enemy);

		HealthScriptNew player = gm.Player.GetComponent<HealthScriptNew>();
		CharacterControl control = Control(gm);
		// With the rifle raised, 40 damage moves the slider to 0.6; another 60 kills the player,
		// drops the rifle state and shows the fail screen between 1.9 and 2.1 seconds later.
		control.usingRifle = control.rifleAiming = true;
		player.DecreaseHealth(40f);
		Assert.Equal(0.6f, player.PlayerSlider.value, 3);
		player.DecreaseHealth(60f);
		Assert.False(control.usingRifle || control.rifleAiming);
		Host.Run(1.9f);
		Assert.False(gm.UI_Manager.LevelFailScreen.activeSelf);
		Host.Run(0.2f);
		Assert.True(gm.UI_Manager.LevelFailScreen.activeSelf);
	}

	[Fact]
	public void W6_TouchControls () {
		GameManager gm = World(8);
		HeroUIController controls = Control(gm).playerControls;
		// Vertical 0.97 counts as running, while 0.9 is plain movement at speed 0.9, so the run
		// threshold lies between them; the buttons set run and shoot directly.
		Host.SetAxis("Vertical", 0.97f);
		Host.SetAxis("Horizontal", -0.5f);
		Host.Step();
		Assert.True(controls.playerrun && controls.playerturn == -0.5f);
		Host.SetAxis("Vertical", 0.9f);
		Host.Step();
		Assert.False(controls.playerrun || controls.playerspeed != 0.9f);
		controls.RunbtnDown();
		controls.ShootDown();
		Assert.True(controls.playerrun && controls.playershoot);

		// isInteracting holds for one frame only.
		controls.InteractDown();
		Assert.True(controls.isInteracting);
		Host.Step();
		Assert.False(controls.isInteracting);

		// The aim toggle moves the aim button to NewAimPos and then back to x = 0.
		controls.NewAimPos.position = new Vector3(3f, 0f, 0f);
		controls.RifleAimToggle();
		Assert.Equal(3f, gm.UI_Manager.AimBtn.transform.position.x);
		controls.RifleAimToggle();
		Assert.Equal(0f, gm.UI_Manager.AimBtn.transform.position.x);

		// Tilt drives the glider axes only while gliding; a tilt of (0.25, -0.25) is expected as
		// 0.25 on both axes.
		Host.Tilt(new Vector3(0.25f, -0.25f, 0f));
		Host.Step();
		Assert.Equal(0f, controls.gliderVertical);
		Control(gm).gliding = true;
		Host.Step();
		Assert.True(controls.gliderVertical == 0.25f && controls.gliderHorizontal == 0.25f);
	}

	[Fact]
	public void W7_CarControls () {
		GameManager gm = World(6);
		CarUIController car = gm.carControls;
		// Before driving, brake leaves acceleration at 1 and sets isBrake only on the next step;
		// while driving it sets -1, and releasing clears both on the next step while steering
		// stays at -1.
		car.AccelerateDown();
		car.SteerLeft();
		car.BrakeDown();
		Assert.Equal(1f, car.accelValue);
		Host.Step();
		Assert.True(car.isBrake);
		Control(gm).driving = true;
		car.BrakeDown();
		Assert.Equal(-1f, car.accelValue);
		car.BrakeUp();
		Host.Step();
		Assert.False(car.isBrake);
		Assert.Equal(0f, car.accelValue);
		Assert.Equal(-1f, car.steerValue);
	}

	/// <summary>
	/// A fuel stop at the origin with its arrow at x = -5, so pointing the arrow at the stop gives
	/// forward (1, 0, 0); it reacts to colliders tagged Car.
	/// </summary>
	static FuelStop Stop (string name) {
		FuelStop stop = Make(name).AddComponent<FuelStop>();
		stop.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		stop.Arrow = Make("Arrow");
		stop.Arrow.transform.position = new Vector3(-5f, 0f, 0f);
		stop.NextPoint = Off("NextPoint");
		stop.UIinteractionBtn = Off("InteractBtn");
		stop.UIinteractionBtn.AddComponent<Button>();
		stop.tagToCheck = "Car";
		stop.FuelSlider = Off("FuelSlider").AddComponent<Slider>();
		return stop;
	}

	[Fact]
	public void W8_FuelStop () {
		GameObject car = Make("Car");
		car.AddComponent<Rigidbody>();
		// Only the child collider carries the Car tag; the Rigidbody is on its parent.
		Collider body = Make("Body", car.transform, "Car").AddComponent<SphereCollider>();
		FuelStop stop = null;
		Host.Load(() => stop = Stop("FuelStop"));
		Host.Step();
		Assert.Equal(1f, stop.Arrow.transform.forward.x, 3);
		Collider zone = stop.GetComponent<Collider>();
		// Leaving the zone hides the interaction button again.
		Host.Trigger("OnTriggerEnter", zone, body);
		Host.Trigger("OnTriggerExit", zone, body);
		Assert.False(stop.UIinteractionBtn.activeSelf);
		Host.Trigger("OnTriggerEnter", zone, body);
		Assert.True(stop.UIinteractionBtn.activeSelf);
		// Clicking starts refuelling: the slider shows while the stop stays active, and between
		// 0.5 and 1.1 s later the next point appears and the stop and slider hide.
		stop.UIinteractionBtn.GetComponent<Button>().onClick.Invoke();
		Assert.False(stop.UIinteractionBtn.activeSelf);
		Host.Run(0.5f);
		Assert.True(stop.FuelSlider.gameObject.activeSelf && stop.gameObject.activeSelf);
		Host.Run(0.6f);
		Assert.True(stop.NextPoint.activeSelf);
		Assert.False(stop.gameObject.activeSelf || stop.FuelSlider.gameObject.activeSelf);

		// Named EndCarPoint, the stop is expected to freeze the car at once and reveal the next
		// point with no refuelling delay.
		Host.Load(() => stop = Stop("EndCarPoint"));
		Host.Step();
		Host.Trigger("OnTriggerEnter", stop.GetComponent<Collider>(), body);
		stop.UIinteractionBtn.GetComponent<Button>().onClick.Invoke();
		Assert.True(car.GetComponent<Rigidbody>().isKinematic && stop.NextPoint.activeSelf);
		Assert.False(stop.gameObject.activeSelf);
	}

	[Fact]
	public void W9_AntiRollBar () {
		GameObject car = Make("Car");
		Rigidbody body = car.AddComponent<Rigidbody>();
		AntiRollBar bar = car.AddComponent<AntiRollBar>();
		bar.wheelL = Make("WheelL", car.transform).AddComponent<WheelCollider>();
		bar.wheelR = Make("WheelR", car.transform).AddComponent<WheelCollider>();
		foreach (WheelCollider wheel in new[] { bar.wheelL, bar.wheelR }) {
			wheel.radius = 0.3f;
			wheel.suspensionDistance = 0.5f;
		}
		// Wheels at heights 0.4 and 0.6 are expected to give no net force but a torque of -4000
		// about z; lifting the right wheel to y = 2 turns the result into an upward force of 4000.
		bar.wheelL.transform.position = new Vector3(-1f, 0.4f, 0f);
		bar.wheelR.transform.position = new Vector3(1f, 0.6f, 0f);
		Host.Step();
		Assert.Equal(0f, body.GetAccumulatedForce().magnitude, 3);
		Assert.Equal(-4000f, body.GetAccumulatedTorque().z, 1);
		bar.wheelR.transform.position = new Vector3(1f, 2f, 0f);
		Host.Step();
		Assert.Equal(4000f, body.GetAccumulatedForce().y, 1);
	}

	[Fact]
	public void W10_Raft () {
		Collider player = Make("Player", null, "Player").AddComponent<CapsuleCollider>();
		player.gameObject.AddComponent<Radar>().radarPrefab = Make("Blip");
		// The raft object is named 3, the value the test expects in RaftSide after the player
		// enters.
		RaftCollider raft = Make("3").AddComponent<RaftCollider>();
		raft.gameObject.AddComponent<SphereCollider>();
		raft.Player = player.gameObject;
		raft.ClimbBtn = Off("ClimbBtn");
		raft.ShowRadarItem = true;
		// ShowRadarItem makes the raft spawn a copy of the player's radar prefab as its first
		// child.
		Host.Step();
		Assert.Equal("Blip(Clone)", raft.transform.GetChild(0).name);
		Host.Trigger("OnTriggerEnter", raft.GetComponent<Collider>(), player);
		Assert.Equal(3, RaftCollider.RaftSide);
		Assert.True(raft.ClimbBtn.activeSelf);
		Host.Trigger("OnTriggerExit", raft.GetComponent<Collider>(), player);
		Assert.False(raft.ClimbBtn.activeSelf);
	}

	[Fact]
	public void W11_Gate () {
		GateOpen gate = Make("GateTrigger").AddComponent<GateOpen>();
		Collider trigger = gate.gameObject.AddComponent<SphereCollider>();
		gate.GateAnim = Make("Gate").AddComponent<Animator>();
		gate.GateAnim.enabled = false;
		// A collider without the Player tag is ignored; the player starts the gate animation and
		// the trigger object switches itself off.
		Host.Trigger("OnTriggerEnter", trigger, Make("Car").AddComponent<SphereCollider>());
		Assert.False(gate.GateAnim.enabled);
		Host.Trigger("OnTriggerEnter", trigger, Make("Player", null, "Player").AddComponent<SphereCollider>());
		Assert.True(gate.GateAnim.enabled);
		Assert.False(gate.gameObject.activeSelf);
	}

	[Fact]
	public void W12_MouseLook () {
		MouseLook_2 look = Make("Look").AddComponent<MouseLook_2>();
		look.gameObject.AddComponent<Rigidbody>();
		look.axes = MouseLook_2.RotationAxes.MouseX;
		// Mouse X of 1 gives 15 degrees of yaw and Mouse Y of 2 gives -30 of pitch (shown as 330),
		// so one axis unit is worth 15 degrees; the Rigidbody's rotation is frozen.
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 2f);
		Host.Step();
		Assert.True(look.GetComponent<Rigidbody>().freezeRotation);
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		look.axes = MouseLook_2.RotationAxes.MouseY;
		Host.Step();
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(330f, look.transform.localEulerAngles.x, 2);

		// With both axes over 0.1 s the yaw keeps climbing to 90 while the pitch stops at 300.
		look.axes = MouseLook_2.RotationAxes.MouseXAndY;
		Host.Run(0.1f);
		Assert.Equal(90f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
	}
}
