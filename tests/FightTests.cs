/*
 * Drives the fight levels through the stub engine and checks the game's rules by their visible
 * results: spawning per level and difficulty, melee damage, prisoner and player death, level
 * completion, enemy AI, weapon switching, police reactions and random idles. Level sets the static
 * difficulty, loads and builds a scene, then runs simulated time. Hit raises OnTriggerEnter from a
 * weapon collider onto the target's capsule body and steps one frame before any assert reads the
 * result. Timed effects are pinned with one Host.Run just short of the deadline and one just past
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : SceneTest {
	// The level's scene with its first prisoner out.
	static FightScene Level (int level, GeneratePrisoners.GameLevel difficulty = GeneratePrisoners.GameLevel.Easy) {
		// Set before LoadLevel so that it is already in place while the level's scene is built.
		GeneratePrisoners.currentGameLevel = difficulty;
		Application.LoadLevel(level);
		FightScene scene = FightScene.Build(level);
		Host.Run(0.2f);
		return scene;
	}

	/// <summary>
	/// Body is the capsule collider on the person's root. Part searches direct children by exact
	/// name and throws NullReferenceException when no child has that name.
	/// </summary>
	static Collider Body (GameObject person) { return person.GetComponent<CapsuleCollider>(); }
	static Collider Part (GameObject person, string name) { return person.transform.FindChild(name).GetComponent<Collider>(); }

	/// <summary>
	/// The weapon's collider enters the target's body; the single Step lets the hit play out before
	/// the caller asserts.
	/// </summary>
	static void Hit (Collider weapon, GameObject target) {
		Host.Trigger("OnTriggerEnter", weapon, Body(target));
		Host.Step();
	}

	[Fact]
	public void F1_PrisonerSpawning () {
		// Level 4 on Easy: the counter starts at zero of five, the player has a bat and weapon
		// button, and no shield button.
		FightScene scene = Level(4);
		Assert.Equal("0 / 5", scene.Counter.text);
		Assert.True(scene.PlayerBat.activeSelf && scene.UI.weaponBtn.activeSelf);
		Assert.False(scene.UI.shieldBtn.activeSelf);
		// Fifteen seconds is long enough for all five prisoners to have spawned.
		Host.Run(15f);
		Assert.Equal(5, scene.Prisoners().Length);
		foreach (GameObject prisoner in scene.Prisoners()) {
			// New children are appended, so the last child is the most recently attached one,
			// which must be the radar blip.
			Assert.Equal("RadarBlip(Clone)", prisoner.transform.GetChild(prisoner.transform.childCount - 1).name);
			Assert.Contains(prisoner.GetComponent<NavMeshAgent>().speed, new[] { 2f, 3f });
			Assert.Equal(2.5f, prisoner.GetComponent<AIEnemyHit>().attackCoolDown);
			// Only patrolling prisoners start with NavAgentMove on; the rest wait until something
			// wakes them.
			Assert.Equal(prisoner.GetComponent<NavAgentMove>().isPatrol, prisoner.GetComponent<NavAgentMove>().enabled);
		}

		// Hard difficulty on level 6 adds eight police, who start with their first child hidden
		// and HeroCtrl off.
		scene = Level(6, GeneratePrisoners.GameLevel.Hard);
		Host.Run(15f);
		GameObject[] police = GameObject.FindGameObjectsWithTag("Police");
		Assert.Equal(8, police.Length);
		Assert.False(police[0].transform.GetChild(0).gameObject.activeSelf || police[0].GetComponent<HeroCtrl>().enabled);
		HashSet<GameObject> followed = new HashSet<GameObject>();
		foreach (GameObject prisoner in scene.Prisoners()) {
			followed.Add(prisoner.GetComponent<NavAgentMove>().FollowObject);
			Assert.Equal(180f, prisoner.GetComponent<HealthScript>().MaxHealth);
			Assert.True(Part(prisoner, "Bat").gameObject.activeSelf);
		}
		// The HashSet drops duplicates, so this holds only if every prisoner follows a police
		// officer and every officer is followed by at least one prisoner.
		Assert.Equal(new HashSet<GameObject>(police), followed);
		Assert.True(scene.Player.GetComponent<ActiveWeapon>().Shield.activeSelf);
		Assert.False(scene.Generator.CanDie);

		// Level 8 brings out the gangster, who moves at 6, faster than any prisoner.
		scene = Level(8);
		Assert.True(scene.Gangster.activeSelf);
		Assert.Equal(6f, scene.Gangster.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void F2_PlayerMelee () {
		FightScene scene = Level(1);
		GameObject prisoner = scene.Prisoners()[0];
		HealthScript health = prisoner.GetComponent<HealthScript>();
		Collider bat = scene.PlayerBat.GetComponent<Collider>();
		// The bat does no damage until the attack button is down, so health stays at the full 100.
		Hit(bat, prisoner);
		Assert.Equal(100f, health.currentHealth);

		scene.Buttons.Attack1Down();
		Host.Step();
		Hit(bat, prisoner);
		// An attacking bat hit takes 20: 100 becomes 80, and the bar's y scale is the fraction 80
		// / 100 = 0.8.
		Assert.Equal(80f, health.currentHealth);
		Assert.Equal(0.8f, health.Bar.transform.localScale.y, 3);
		Assert.Same(scene.Player, prisoner.GetComponent<NavAgentMove>().FollowObject);
		Assert.True(GameObject.Find("Blood(Clone)") && GameObject.Find("ParticleList").GetComponent<AudioSource>().isPlaying);
		// A hand hit takes 10, bringing 80 down to 70.
		Hit(Part(scene.Player, "Hand"), prisoner);
		Assert.Equal(70f, health.currentHealth);
		Host.Run(3f);
		// The blood effect is gone three seconds later.
		Assert.Null(GameObject.Find("Blood(Clone)"));

		GameObject mate = UnityEngine.Object.Instantiate(scene.PrisonerPrefab, Vector3.zero, Quaternion.identity);
		mate.SetActive(true);
		// Both prisoners are set to attack, so their hands count as attacking weapons.
		foreach (GameObject enemy in new[] { prisoner, mate }) enemy.GetComponent<Animator>().SetBool("Attack1", true);
		Host.Step();
		// Neither a prisoner's own hand nor another prisoner's hand hurts it: health stays at 70.
		Hit(Part(prisoner, "Hand"), prisoner);
		Hit(Part(mate, "Hand"), prisoner);
		Assert.Equal(70f, health.currentHealth);
	}

	[Fact]
	public void F3_PrisonerDeath () {
		FightScene scene = Level(1);
		GameObject prisoner = scene.Prisoners()[0];
		HealthScript health = prisoner.GetComponent<HealthScript>();
		scene.Buttons.Attack1Down();
		Host.Step();
		while (health.Bar.transform.localScale.y > 0f) Hit(Part(scene.Player, "Bat"), prisoner);
		// The bar reaching zero does not kill; only the next hit, which takes health below zero,
		// sets isDead.
		Assert.False(health.isDead);
		Hit(Part(scene.Player, "Bat"), prisoner);
		Assert.True(health.isDead && prisoner.GetComponent<Animator>().GetBool("PersonDead"));
		Assert.False(Body(prisoner).enabled);
		// A dead prisoner standing one unit from the player must not start attacking.
		prisoner.transform.position = scene.Player.transform.position + new Vector3(1f, 0f, 0f);
		Host.Step();
		Assert.False(prisoner.GetComponent<Animator>().GetBool("Attack1"));
		// The kill counts about three seconds after death: still 0 / 1 at 2.9 s, 1 / 1 by 3.1 s.
		Host.Run(2.9f);
		Assert.Equal("0 / 1", scene.Counter.text);
		Host.Run(0.2f);
		Assert.Equal("1 / 1", scene.Counter.text);
		// The bar has been destroyed, so the engine's bool conversion yields false.
		Assert.False(health.Bar);
		Assert.True(scene.LevelEndCollider.activeSelf);
	}

	[Fact]
	public void F4_LevelComplete () {
		SetCoins(10);
		PlayerPrefs.SetInt("LevelSelected", 1);
		FightScene scene = Level(1);
		// The level end is moved to x = 10, so the arrow must turn to face along +x, giving
		// forward.x of 1.
		scene.LevelEndCollider.transform.position = new Vector3(10f, 0f, 0f);
		scene.LevelEndCollider.SetActive(true);
		Host.Step();
		Assert.True(scene.Arrow.activeSelf);
		Assert.Equal(1f, scene.Arrow.transform.forward.x, 3);
		// Touching the level end turns off the arrow, radar camera and enemy AI and shows the
		// success screen.
		Host.Trigger("OnTriggerEnter", scene.LevelEndCollider.GetComponent<Collider>(), Body(scene.Player));
		Assert.False(scene.Arrow.activeSelf || scene.UI.RadarCam.activeSelf);
		Assert.False(scene.Prisoners()[0].GetComponent<AIEnemyHit>().enabled);
		Assert.True(scene.SuccessScreen.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		// Finishing level 1 unlocks level 2 and adds 50 coins to the 10 set above, giving 60.
		Assert.Equal(60, Currency.GetCoinAmount());

		// These scenes are loaded by name without Level's warm-up run; UnlockedLevel stays 2, and
		// only RaftScene keeps the radar camera on.
		foreach (string level in new[] { "New FightScene", "RaftScene" }) {
			Application.LoadLevel(level);
			scene = FightScene.Build(1);
			scene.LevelEndCollider.SetActive(true);
			Host.Step();
			Host.Trigger("OnTriggerEnter", scene.LevelEndCollider.GetComponent<Collider>(), Body(scene.Player));
			Assert.True(scene.SuccessScreen.activeSelf);
			Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
			Assert.Equal(level == "RaftScene", scene.UI.RadarCam.activeSelf);
		}
	}

	[Fact]
	public void F5_EnemyAI () {
		FightScene scene = Level(2);
		GameObject prisoner = scene.Prisoners()[0];
		NavAgentMove move = prisoner.GetComponent<NavAgentMove>();
		Assert.False(move.enabled);
		// The prisoner stays still until the player enters its sphere trigger, which is then
		// turned off so the wake-up happens once.
		Host.Trigger("OnTriggerEnter", prisoner.GetComponent<SphereCollider>(), Body(scene.Player));
		Assert.True(move.enabled && !move.isPatrol);
		Assert.False(prisoner.GetComponent<SphereCollider>().enabled);
		Host.Step();
		Assert.Same(scene.Player, move.FollowObject);
		Assert.True(prisoner.GetComponent<Animator>().GetBool("Walking"));

		prisoner.transform.position = new Vector3(1f, 0f, 0f);
		HealthScript player = scene.Player.GetComponent<HealthScript>();
		IsHittingScript hitting = prisoner.GetComponent<IsHittingScript>();
		int attacks = 0;
		// Counts each frame where isHitting turns from false to true; the first swing lands with
		// the hand, and each swing then toggles the weapon, so the second uses the bat.
		for (int frame = 0; frame < 250; frame++) {
			bool wasHitting = hitting.isHitting;
			Host.Step();
			if (!wasHitting && hitting.isHitting) {
				Hit(Part(prisoner, attacks++ == 0 ? "Hand" : "Bat"), scene.Player);
				prisoner.GetComponent<ActiveWeapon>().ChangeEnemyWeaponState();
			}
		}
		Assert.Equal(2, attacks);
		// Exactly two swings in 250 frames, together costing the player 13 of 100 health.
		Assert.Equal(87f, player.currentHealth);
		// Yaw 270 means facing -x; a forward of (-1, 0, 0) gives Atan2(-1, 0) = -90 degrees, which
		// wraps to 270.
		Assert.Equal(270f, prisoner.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void F5_PatrolClickGangsterAnimal () {
		FightScene scene = Level(4);
		// The fixed seed makes the patrol point chosen by the walker repeatable.
		Random.InitState(1);
		GameObject walker = UnityEngine.Object.Instantiate(scene.PrisonerPrefab, Vector3.zero, Quaternion.identity);
		NavAgentMove move = walker.GetComponent<NavAgentMove>();
		move.isPatrol = true;
		walker.SetActive(true);
		Host.Run(1f);
		Assert.Contains(move.FollowObject, move.PatrolPoints);
		// After one second the walker is heading for the patrol point it chose: both directions
		// share the same z component to two places.
		Assert.Equal(move.FollowObject.transform.position.normalized.z, walker.transform.position.normalized.z, 2);

		move.isPatrol = false;
		move.FollowObject = scene.Gangster;
		Make("Ground").AddComponent<SphereCollider>().center = new Vector3(500f, 0f, 0f);
		Camera.main.transform.position = new Vector3(500f, 0f, -20f);
		// Left click at screen point (400, 300) onto the ground collider centred at x = 500, with
		// the camera 20 units in front of it; the walker's destination must come out with z =
		// -0.5.
		Host.MouseDown(0, new Vector3(400f, 300f, 0f));
		Host.Step();
		Assert.Equal(-0.5f, walker.GetComponent<NavMeshAgent>().destination.z, 3);
		// Marking the walker as police makes the gangster a hostile target; meeting it must send
		// the walker back after the player and restore the Prisoner tag.
		walker.tag = "Police";

		scene.Gangster.SetActive(true);
		walker.transform.position = scene.Gangster.transform.position;
		Host.Step();
		Assert.Same(scene.Player, move.FollowObject);
		Assert.Equal("Prisoner", walker.tag);

		// As an animal, the walker swaps its Animation clip to Attack when near the player after
		// 2.6 s, ignores DecreaseHealth, and goes back to walk once it has no target.
		move.isAnimal = true;
		walker.AddComponent<Animation>().clip = new AnimationClip { name = "walk" };
		walker.transform.position = new Vector3(0f, 0f, 1f);
		Host.Run(2.6f);
		Assert.Equal("Attack", walker.GetComponent<Animation>().clip.name);
		HealthScript health = walker.GetComponent<HealthScript>();
		health.DecreaseHealth(30f);
		Assert.Equal(health.MaxHealth, health.currentHealth);
		move.FollowObject = null;
		Host.Step();
		Assert.Equal("walk", walker.GetComponent<Animation>().clip.name);
	}

	[Fact]
	public void F6_PlayerDamageAndGameOver () {
		FightScene scene = Level(1);
		HealthScript player = scene.Player.GetComponent<HealthScript>();
		// The slider shows the fraction of 100 health: 8 damage leaves 0.92, and a further 92
		// leaves exactly 0 while the player is still alive.
		player.DecreaseHealth(8f);
		Assert.Equal(0.92f, scene.PlayerSlider.value, 3);
		player.DecreaseHealth(92f);
		Assert.Equal(0f, scene.PlayerSlider.value);
		Assert.False(player.isDead);
		// Only going below zero kills: slow motion at 0.3, the main camera removed and the
		// player's EndCam switched on.
		player.DecreaseHealth(5f);
		Assert.True(player.isDead);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Null(GameObject.Find("Main Camera"));
		Assert.True(scene.Player.transform.FindChild("EndCam").gameObject.activeSelf);
		// The fail screen appears about ten seconds later: not yet at 9.9 s, shown by 10.1 s.
		Host.Run(9.9f);
		Assert.False(scene.FailScreen.activeSelf);
		Host.Run(0.2f);
		Assert.True(scene.FailScreen.activeSelf);
		Assert.False(scene.Prisoners()[0].GetComponent<AIEnemyHit>().enabled);
	}

	[Fact]
	public void F7_Weapons () {
		// SelectedMelee 2 must make the hero pick the second bat and holster, index 1 in each
		// array; it is set back to 1 before level 1 loads.
		PlayerPrefs.SetInt("SelectedMelee", 2);
		HeroCtrl hero = null;
		GameObject[] bats = { null, null };
		Host.Load(() => {
			GameObject player = Make("Player", null, "Player");
			player.AddComponent<Animator>();
			hero = player.AddComponent<HeroCtrl>();
			ActiveWeapon weapon = player.AddComponent<ActiveWeapon>();
			weapon.weaponArray = new[] { Make("Bat1"), bats[0] = Make("Bat2") };
			weapon.weaponHolsterArray = new[] { Make("Holster1"), bats[1] = Make("Holster2") };
		});
		Assert.Same(bats[0], hero.weapons.sword_Hand);
		Assert.Same(bats[1], hero.weapons.sword_Holster);
		PlayerPrefs.SetInt("SelectedMelee", 1);

		FightScene scene = Level(1);
		HeroUIControllerOld buttons = scene.Buttons;
		Animator anim = scene.Player.GetComponent<Animator>();
		Button toggle = Make("Toggle").AddComponent<Button>();
		// Switching weapons hands over from hand to bat and locks the toggle button for about a
		// second; a second switch returns to the hand.
		buttons.ChangePlayerWeaponState(toggle);
		Assert.False(toggle.interactable || Part(scene.Player, "Hand").enabled);
		Assert.True(scene.PlayerBat.GetComponent<WeaponHit>().enabled);
		Host.Run(1.1f);
		Assert.True(toggle.interactable);
		buttons.ChangePlayerWeaponState(toggle);
		Assert.True(Part(scene.Player, "Hand").enabled);
		Assert.False(scene.PlayerBat.GetComponent<Collider>().enabled);

		buttons.ShieldBtnDown();
		Assert.True(anim.GetBool("isBlocking") && scene.Player.GetComponent<ActiveWeapon>().isShieldActive);
		buttons.JumpBtnPressed();
		buttons.SneakToggle();
		buttons.InteractDown();
		Assert.True(anim.GetBool("Jump") && anim.GetBool("Sneak") && anim.GetBool("Interact") && buttons.isInteracting);
		Assert.Equal("bat", buttons.attackBtn.GetComponent<Image>().sprite.name);
		// Sheathing clears the Sword flag, hides the bat and shows the punch icon on the attack
		// button.
		buttons.WeaponTogDown();
		Host.Step();
		Assert.False(anim.GetBool("Sword") || scene.PlayerBat.activeSelf);
		Assert.Equal("punch", buttons.attackBtn.GetComponent<Image>().sprite.name);

		GameObject enemy = scene.Prisoners()[0];
		// An enemy that switches draws its bat, sets Sword, and turns off both its hand collider
		// and the hand's WeaponHit.
		enemy.GetComponent<ActiveWeapon>().ChangeEnemyWeaponState();
		Assert.True(Part(enemy, "Bat").gameObject.activeSelf && enemy.GetComponent<Animator>().GetBool("Sword"));
		Assert.False(Part(enemy, "Hand").enabled || Part(enemy, "Hand").GetComponent<WeaponHit>().enabled);
	}

	[Fact]
	public void F8_PoliceHit () {
		FightScene scene = Level(1);
		GameObject police = UnityEngine.Object.Instantiate(scene.PolicePrefab, Vector3.zero, Quaternion.identity);
		police.SetActive(true);
		NavAgentMove move = police.GetComponent<NavAgentMove>();
		// With movement off, the police officer is passive: a player's bat hit must not wake it.
		move.enabled = false;
		scene.Buttons.Attack1Down();
		Host.Step();
		Hit(scene.PlayerBat.GetComponent<Collider>(), police);
		Assert.False(move.enabled);
		GameObject prisoner = scene.Prisoners()[0];
		// A prisoner's hit does wake it, aims it at that prisoner and plays a hit reaction that
		// ends within 0.8 s.
		Hit(Part(prisoner, "Hand"), police);
		Assert.True(move.enabled);
		Assert.Same(prisoner, move.FollowObject);
		Assert.True(police.GetComponent<Animator>().GetBool("GettingHit"));
		Host.Run(0.8f);
		Assert.False(police.GetComponent<Animator>().GetBool("GettingHit"));
		Assert.Equal(prisoner.transform.position.x, police.GetComponent<NavMeshAgent>().destination.x);
	}

	[Fact]
	public void F9_RandomIdle () {
		FightScene scene = Level(1);
		RandomIdleAnim idle = scene.Prisoners()[0].GetComponent<RandomIdleAnim>();
		Animator anim = idle.GetComponent<Animator>();
		Assert.False(idle.enabled);
		// All four idle flags are set before the script is turned on.
		for (int i = 1; i <= 4; i++) anim.SetBool("RandomIdle" + i, true);
		idle.enabled = true;
		// One frame is enough for the script to clear all four flags and turn itself off.
		Host.Step();
		Assert.False(idle.enabled);
		for (int i = 1; i <= 4; i++) Assert.False(anim.GetBool("RandomIdle" + i));
	}
}
