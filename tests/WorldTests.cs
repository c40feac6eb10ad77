using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest {
	// The open-world scene (build index 2) as GameManager finds it: ten levels, each with a
	// start, an end point, two enemies and car points.
	static GameManager World (int level) {
		PlayerPrefs.SetInt("LevelSelected", level);
		Application.LoadLevel(2);
		GameManager gm = null;
		Host.Load(() => {
			UIManager ui = Make("UIManager").AddComponent<UIManager>();
			ui.InteractBtn = Make("InteractBtn", ui.transform);
			ui.AimBtn = Make("AimBtn", ui.transform);
			ui.ShootBtn = Make("ShootBtn", ui.transform);
			ui.LevelSuccessScreen = Make("Success", ui.transform, "Untagged", false);
			ui.LevelFailScreen = Make("Fail", ui.transform, "Untagged", false);
			gm = Make("GameManager").AddComponent<GameManager>();
			gm.UI_Manager = ui;
			gm.Player = Make("Player", null, "Player");
			CharacterControl control = gm.Player.AddComponent<CharacterControl>();
			control.weapons = new[] { Make("Axe", gm.Player.transform), Make("Pistol", gm.Player.transform), Make("Rifle", gm.Player.transform) };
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
			gm.MainCamera = Make("Main Camera", null, "MainCamera");
			gm.MainCamera.AddComponent<Camera>();
			gm.CarCamera = Make("CarCamera", null, "Untagged", false);
			gm.GliderCam = Make("GliderCam", null, "Untagged", false);
			gm.GliderCam.AddComponent<Camera>();
			gm.GliderCam.AddComponent<SmoothFollowCSharp>();
			gm.GliderCamTarget = Make("GliderCamTarget");
			gm.PlayerUI = Make("PlayerUI");
			gm.CarUI = Make("CarUI", null, "Untagged", false);
			gm.GliderUI = Make("GliderUI", null, "Untagged", false);
			gm.RadarThings = Make("RadarThings", null, "Untagged", false);
			gm.HealthSlider = Make("HealthSlider", null, "Untagged", false);
			gm.briefText = Make("Brief").AddComponent<Text>();
			gm.Car = Make("Car");
			gm.Car.AddComponent<Rigidbody>();
			gm.carControls = Make("CarControls").AddComponent<CarUIController>();
			gm.carControls.GM = gm;
			gm.Levels = new GameObject[10];
			for (int i = 0; i < 10; i++) {
				Transform root = (gm.Levels[i] = Make("Level" + (i + 1), null, "Untagged", false)).transform;
				Make("Start", root).transform.position = new Vector3(i + 1, 0f, 0f);
				Make("EndPoint", root, "EndPoint", false);
				Make("Enemy1", root, "Prisoner");
				Make("Enemy2", root, "Prisoner");
				Make("EndCarPoint", root, "Untagged", false);
				Make("CarStartPos", root).transform.position = new Vector3(0f, 0f, i + 1);
			}
		});
		Host.Step();
		return gm;
	}

	static GameObject Child (GameManager gm, string name) { return gm.CurrentLevelObject.transform.FindChild(name).gameObject; }
	static bool[] Weapons (GameManager gm) {
		GameObject[] weapons = gm.Player.GetComponent<CharacterControl>().weapons;
		return new[] { weapons[0].activeSelf, weapons[1].activeSelf, weapons[2].activeSelf };
	}

	[Fact]
	public void W1_LevelSetup () {
		GameManager gm = World(2);
		Assert.Equal(2f, gm.Player.transform.position.x);
		Assert.Equal(2f, gm.Car.transform.position.z);
		Assert.True(gm.Levels[1].activeSelf && !gm.Levels[0].activeSelf);
		Assert.Equal(new[] { true, false, false }, Weapons(gm));
		Assert.False(gm.UI_Manager.AimBtn.activeSelf || gm.UI_Manager.ShootBtn.activeSelf);
		Assert.Equal("Cut Down 2 Trees to complete the level", gm.briefText.text);
		Assert.Equal(GameManager.GameState.InGame, gm.gameState);

		gm = World(8);
		Assert.Equal(new[] { false, true, false }, Weapons(gm));
		Assert.True(gm.RadarThings.activeSelf && gm.HealthSlider.activeSelf && gm.Player.GetComponent<Radar>().enabled);
		Assert.True(gm.UI_Manager.AimBtn.activeSelf);
		PlayerPrefs.SetInt("SelectedWeapon", 2);
		gm = World(10);
		Assert.Equal(new[] { false, false, true }, Weapons(gm));
		Assert.Equal("Kill 3 Policemen and then Drive to the End", gm.briefText.text);
	}

	[Fact]
	public void W2_PlayerModeView () {
		GameManager gm = World(6);
		CharacterControl control = gm.Player.GetComponent<CharacterControl>();
		Camera main = gm.MainCamera.GetComponent<Camera>();
		control.driving = true;
		Host.Step();
		Assert.True(gm.CarCamera.activeSelf && gm.CarUI.activeSelf);
		Assert.False(gm.PlayerUI.activeSelf || gm.GliderUI.activeSelf);
		Assert.Equal(1f, main.farClipPlane);

		control.driving = false;
		control.gliding = true;
		gm.GliderCamTarget.transform.position = new Vector3(5f, 40f, 0f);
		Host.Step();
		Host.Step();
		Assert.True(gm.GliderCam.activeSelf && gm.GliderUI.activeSelf);
		Assert.Equal(2f, gm.GliderCam.GetComponent<Camera>().depth);
		Assert.Equal(42.1f, gm.GliderCam.transform.position.y, 3);
		Assert.False(gm.CarUI.activeSelf || gm.PlayerUI.activeSelf);

		control.gliding = false;
		Host.Step();
		Assert.Equal(1000f, main.farClipPlane);
		Assert.True(gm.PlayerUI.activeSelf);
		Assert.False(gm.CarCamera.activeSelf || gm.GliderCam.activeSelf || gm.CarUI.activeSelf || gm.GliderUI.activeSelf);
	}

	[Fact]
	public void W3_Objectives () {
		SetCoins(5);
		PlayerPrefs.SetInt("UnlockedLevel", 5);
		GameManager gm = World(2);
		gm.TreeCut();
		Assert.False(gm.EndPoint.activeSelf);
		gm.TreeCut();
		Assert.True(gm.EndPoint.activeSelf);

		gm = World(8);
		gm.EnemyDead();
		gm.RobPlaceDone();
		Assert.False(gm.EndPoint.activeSelf);
		gm.EnemyDead();
		Assert.True(gm.EndPoint.activeSelf);
		gm = World(9);
		gm.RobPlaceDone();
		Assert.True(gm.EndPoint.activeSelf);
		gm = World(10);
		gm.EnemyDead();
		gm.EnemyDead();
		Assert.True(Child(gm, "EndCarPoint").activeSelf && !gm.HealthSlider.activeSelf);
		Assert.False(gm.EndPoint.activeSelf);

		Host.SetAxis("Vertical", 1f);
		gm.LevelSuccess();
		Assert.Equal(0f, Input.GetAxis("Vertical"));
		Assert.True(gm.UI_Manager.LevelSuccessScreen.activeSelf);
		Assert.Equal(GameManager.GameState.LevelSuccess, gm.gameState);
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(55, Currency.GetCoinAmount());
		gm = World(1);
		gm.LevelSuccess();
		Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
		gm.LevelFail();
		Assert.True(gm.UI_Manager.LevelFailScreen.activeSelf);
		Assert.Equal(GameManager.GameState.LevelFail, gm.gameState);
	}

	static AIenemyShoot Shooter (GameManager gm) {
		GameObject enemy = Make("Shooter");
		enemy.AddComponent<Animator>();
		AIenemyShoot shoot = enemy.AddComponent<AIenemyShoot>();
		shoot.FollowObject = gm.Player;
		shoot.speed = 1f;
		shoot.fireRate = 2f;
		shoot.Gun = Make("Gun", enemy.transform).AddComponent<Shotgun>();
		GameObject zone = Make("Zone", enemy.transform);
		zone.AddComponent<SphereCollider>().radius = 10f;
		zone.AddComponent<PlayerInside>();
		enemy.transform.position = new Vector3(0f, 0f, -5f);
		return shoot;
	}

	[Fact]
	public void W4_GunFight () {
		GameManager gm = World(8);
		gm.Player.transform.position = Vector3.zero;
		AIenemyShoot shoot = Shooter(gm);
		HealthScriptNew player = gm.Player.GetComponent<HealthScriptNew>();
		Collider zone = shoot.transform.FindChild("Zone").GetComponent<Collider>();
		Host.Step();
		Host.Run(6f);
		Assert.Equal(100f, player.currentHealth);
		Host.Trigger("OnTriggerStay", zone, gm.Player.GetComponent<Collider>());
		Host.Run(6f);
		Assert.InRange(player.currentHealth, 70f, 80f);
		Assert.True(shoot.GetComponent<Animator>().GetBool("Aiming"));
		Host.Trigger("OnTriggerExit", zone, gm.Player.GetComponent<Collider>());
		float health = player.currentHealth;
		Host.Run(6f);
		Assert.Equal(health, player.currentHealth);
		Assert.False(shoot.GetComponent<Animator>().GetBool("Aiming"));

		gm.Player.transform.position = new Vector3(5f, 0f, -5f);
		Host.Trigger("OnTriggerStay", zone, gm.Player.GetComponent<Collider>());
		Host.Run(0.5f);
		Assert.Equal(28.6f, shoot.transform.rotation.eulerAngles.y, 0);
	}

	[Fact]
	public void W5_GunLevelHealth () {
		GameManager gm = World(8);
		GameObject enemy = Make("Guard", null, "Prisoner");
		enemy.AddComponent<Animator>();
		HealthScriptNew health = enemy.AddComponent<HealthScriptNew>();
		health.Bar = Make("Bar", enemy.transform);
		health.Bar.transform.localScale = new Vector3(1f, 2f, 1f);
		Host.Step();
		health.DecreaseHealth(25f);
		Assert.Equal(1.5f, health.Bar.transform.localScale.y);
		Assert.True(enemy.GetComponent<Animator>().GetBool("GettingHit"));
		Host.Step();
		Assert.False(enemy.GetComponent<Animator>().GetBool("GettingHit"));
		health.DecreaseHealth(80f);
		Assert.True(health.isDead && enemy.GetComponent<Animator>().GetBool("PersonDead"));
		gm.EnemyDead();
		Assert.True(gm.EndPoint.activeSelf);
		Host.Run(2.1f);
		Assert.False(enemy);

		HealthScriptNew player = gm.Player.GetComponent<HealthScriptNew>();
		CharacterControl control = gm.Player.GetComponent<CharacterControl>();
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
		HeroUIController controls = gm.Player.GetComponent<CharacterControl>().playerControls;
		Host.SetAxis("Vertical", 0.97f);
		Host.SetAxis("Horizontal", -0.5f);
		Host.Step();
		Assert.True(controls.playerrun);
		Assert.Equal(-0.5f, controls.playerturn);
		Host.SetAxis("Vertical", 0.9f);
		Host.Step();
		Assert.False(controls.playerrun);
		Assert.Equal(0.9f, controls.playerspeed);
		controls.RunbtnDown();
		controls.ShootDown();
		Assert.True(controls.playerrun && controls.playershoot);
		controls.ShootUp();
		Assert.False(controls.playershoot);

		controls.InteractDown();
		Assert.True(controls.isInteracting);
		Host.Step();
		Assert.False(controls.isInteracting);

		controls.NewAimPos.position = new Vector3(3f, 0f, 0f);
		controls.RifleAimToggle();
		Assert.True(controls.playerrifleaim);
		Assert.Equal(3f, gm.UI_Manager.AimBtn.transform.position.x);
		controls.RifleAimToggle();
		Assert.Equal(0f, gm.UI_Manager.AimBtn.transform.position.x);

		Host.Tilt(new Vector3(0.25f, -0.25f, 0f));
		Host.Step();
		Assert.Equal(0f, controls.gliderVertical);
		gm.Player.GetComponent<CharacterControl>().gliding = true;
		Host.Step();
		Assert.Equal(0.25f, controls.gliderVertical);
		Assert.Equal(0.25f, controls.gliderHorizontal);
	}

	[Fact]
	public void W7_CarControls () {
		GameManager gm = World(6);
		CarUIController car = gm.carControls;
		car.AccelerateDown();
		car.SteerLeft();
		Assert.Equal(1f, car.accelValue);
		Assert.Equal(-1f, car.steerValue);
		car.SteerRight();
		Assert.Equal(1f, car.steerValue);
		car.SteerIdle();
		car.BrakeDown();
		Assert.Equal(1f, car.accelValue);
		Host.Step();
		Assert.True(car.isBrake);
		gm.Player.GetComponent<CharacterControl>().driving = true;
		car.BrakeDown();
		Assert.Equal(-1f, car.accelValue);
		car.BrakeUp();
		Host.Step();
		Assert.False(car.isBrake);
		Assert.Equal(0f, car.accelValue + car.steerValue);
	}

	static FuelStop Stop (string name) {
		FuelStop stop = Make(name).AddComponent<FuelStop>();
		stop.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		stop.Arrow = Make("Arrow");
		stop.Arrow.transform.position = new Vector3(-5f, 0f, 0f);
		stop.NextPoint = Make("NextPoint", null, "Untagged", false);
		stop.UIinteractionBtn = Make("InteractBtn", null, "Untagged", false);
		stop.UIinteractionBtn.AddComponent<Button>();
		stop.tagToCheck = "Car";
		stop.FuelSlider = Make("FuelSlider", null, "Untagged", false).AddComponent<Slider>();
		return stop;
	}

	[Fact]
	public void W8_FuelStop () {
		GameObject car = Make("Car");
		car.AddComponent<Rigidbody>();
		Collider body = Make("Body", car.transform, "Car").AddComponent<SphereCollider>();
		FuelStop stop = null;
		Host.Load(() => stop = Stop("FuelStop"));
		Host.Step();
		Assert.Equal(1f, stop.Arrow.transform.forward.x, 3);
		Host.Trigger("OnTriggerEnter", stop.GetComponent<Collider>(), body);
		Assert.True(stop.UIinteractionBtn.activeSelf);
		stop.UIinteractionBtn.GetComponent<Button>().onClick.Invoke();
		Assert.False(stop.UIinteractionBtn.activeSelf);
		Host.Run(0.5f);
		Assert.True(stop.FuelSlider.gameObject.activeSelf && stop.gameObject.activeSelf);
		Host.Run(0.6f);
		Assert.True(stop.NextPoint.activeSelf);
		Assert.False(stop.gameObject.activeSelf || stop.FuelSlider.gameObject.activeSelf);

		Host.Load(() => stop = Stop("EndCarPoint"));
		Host.Step();
		Host.Trigger("OnTriggerEnter", stop.GetComponent<Collider>(), body);
		Host.Trigger("OnTriggerExit", stop.GetComponent<Collider>(), body);
		Assert.False(stop.UIinteractionBtn.activeSelf);
		stop.FuelUp(car);
		Assert.False(stop.NextPoint.activeSelf);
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
		RaftCollider raft = null;
		Collider player = null;
		Host.Load(() => {
			player = Make("Player", null, "Player").AddComponent<CapsuleCollider>();
			player.gameObject.AddComponent<Radar>().radarPrefab = Make("Blip");
			raft = Make("3").AddComponent<RaftCollider>();
			raft.gameObject.AddComponent<SphereCollider>();
			raft.Player = player.gameObject;
			raft.ClimbBtn = Make("ClimbBtn", null, "Untagged", false);
			raft.ShowRadarItem = true;
		});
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
		Host.SetAxis("Mouse X", 1f);
		Host.SetAxis("Mouse Y", 2f);
		Host.Step();
		Assert.True(look.GetComponent<Rigidbody>().freezeRotation);
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(0f, look.transform.localEulerAngles.x, 2);
		look.axes = MouseLook_2.RotationAxes.MouseY;
		Host.Step();
		Assert.Equal(15f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(330f, look.transform.localEulerAngles.x, 2);

		look.axes = MouseLook_2.RotationAxes.MouseXAndY;
		Host.Run(0.1f);
		Assert.Equal(90f, look.transform.localEulerAngles.y, 2);
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
		Host.SetAxis("Mouse Y", -10f);
		Host.Step();
		Assert.Equal(60f, look.transform.localEulerAngles.x, 2);
	}
}
