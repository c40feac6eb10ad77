/*
 * Drives the front-end scripts (splash logo, main menu, level selection, coin balance, quit popup,
 * ad and sign-in buttons, loading helpers) through scenes built by hand. Each test builds its
 * objects inside Host.Load, advances the Host clock with Step or Run, and then checks object
 * state, PlayerPrefs values and the lines written to Host.Log. BuildMenu and BuildLevelSelection
 * assemble the objects each screen script expects and take one step so start-up code has run
 * before the test acts. Timing checks run the clock just short of a delay and then just past it,
 * so each pair of asserts brackets when an action fires.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>
	/// Adds a half-second tween that starts disabled, so nothing moves when the scene starts;
	/// callers set to or from on the returned tween, and tests time their Run calls against the 0.5
	/// s duration.
	/// </summary>
	static T Tween<T> (GameObject go) where T : UITweener, new() {
		T tween = go.AddComponent<T>();
		tween.duration = 0.5f;
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Builds a character with NavAgentMove pointed at target and left disabled; M4 expects it to
	/// have moved towards positive x once a level is chosen.
	/// </summary>
	static GameObject Walker (string name, GameObject target) {
		GameObject walker = Make(name);
		walker.AddComponent<Animator>();
		walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<AIEnemyHit>();
		NavAgentMove move = walker.AddComponent<NavAgentMove>();
		move.police = true;
		move.FollowObject = target;
		move.enabled = false;
		return walker;
	}

	// The main menu scene as MainMenu finds it: its screens, buttons and tweens.
	static MainMenu BuildMenu (Action extra = null) {
		MainMenu menu = null;
		Host.Load(() => {
			Make("BtnTap").AddComponent<AudioSource>();
			Make("BGsound").AddComponent<AudioSource>().Play();
			GameObject cam = Make("Main Camera", null, "MainCamera");
			cam.AddComponent<Camera>();
			Tween<TweenFOV>(cam).to = 40f;
			menu = Make("MainMenu").AddComponent<MainMenu>();
			menu.coinsText = Make("Coins").AddComponent<Text>();
			// Index 0 is the off texture and index 1 the on texture, matching the Sound pref
			// values 0 and 1 checked in M2 and M3.
			menu.SoundText = new[] { new Texture { name = "off" }, new Texture { name = "on" } };
			menu.SoundBtn = Make("SoundBtn");
			menu.SoundBtn.AddComponent<RawImage>();
			menu.MusicBtn = Make("MusicBtn");
			menu.MusicBtn.AddComponent<RawImage>();
			menu.logo = Make("Logo");
			Tween<TweenPosition>(menu.logo).to = new Vector3(0, 100, 0);
			Tween<TweenRotation>(menu.logo);
			// Five menu buttons; M2 and M5 pass buttons[3] to BackBtnPressed.
			menu.buttons = new GameObject[5];
			for (int i = 0; i < 5; i++) Tween<TweenPosition>(menu.buttons[i] = Make("Button" + i)).to = Vector3.one;
			menu.modeSelection = Make("Modes");
			// The mode children keep this order, so GetChild(0) is easy and GetChild(1) is medium
			// in the tests.
			foreach (string mode in new[] { "easy", "medium", "hard" }) Tween<TweenPosition>(Make(mode, menu.modeSelection.transform)).to = Vector3.one;
			menu.LevelSelection = Make("LevelPanel");
			Tween<TweenPosition>(menu.LevelSelection).from = new Vector3(0, -500, 0);
			menu.LevelBtnParent = Make("LevelButtons");
			// Eight level buttons, each with a hidden unlock child that M4 expects to be shown on
			// locked levels.
			for (int i = 1; i <= 8; i++) {
				GameObject level = Make("Level" + i, menu.LevelBtnParent.transform);
				level.AddComponent<Button>();
				Off("unlock", level.transform);
			}
			menu.settingsPopup = Make("Settings");
			// The popup starts at zero scale; M5 expects scale 1 after opening and 0 again after
			// closing.
			menu.settingsPopup.transform.localScale = Vector3.zero;
			Tween<TweenScale>(menu.settingsPopup);
			menu.feedbackPopup = Make("Feedback");
			Tween<TweenScale>(menu.feedbackPopup);
			menu.Loading = Off("Loading");
			menu.CrosspromoImage = Make("Crosspromo");
			GameObject exit = Make("Exit");
			// The exit sits at x = 100, so walking towards it gives both walkers a positive x.
			exit.transform.position = new Vector3(100, 0, 0);
			menu.player = Walker("Hero", exit);
			menu.Prisoner = Walker("Prisoner", exit);
			// extra lets a test add its own objects to the same load.
			if (extra != null) extra();
		});
		// One step runs the scene's start-up code before the menu is handed back.
		Host.Step();
		return menu;
	}

	static AudioSource Music () { return GameObject.Find("BGsound").GetComponent<AudioSource>(); }

	[Fact]
	public void M1_SplashLogo () {
		GameObject sound = null;
		LogoAnim logo = null;
		Host.Load(() => {
			sound = Off("Sound");
			logo = Make("Logo", Make("Splash").transform).AddComponent<LogoAnim>();
			logo.SoundObj = sound;
		});
		// Before AnimEnd the splash parent is still shown.
		Assert.True(logo.transform.parent.gameObject.activeSelf);
		logo.AnimEnd();
		Assert.True(LogoAnim.OnAnimDone && sound.activeSelf);
		Assert.False(logo.transform.parent.gameObject.activeSelf);
		Assert.Equal(new[] { "ShowBanner 9", "ShowInterstitial 0" }, Host.Log);

		// Reloading build index 0 keeps the static OnAnimDone flag, so the second splash is
		// expected to hide itself and enable sound at once, adding three log entries to the first
		// two.
		Application.LoadLevel(0);
		Host.Load(() => {
			sound = Off("Sound");
			logo = Make("Logo", Make("Splash").transform).AddComponent<LogoAnim>();
			logo.SoundObj = sound;
		});
		Assert.True(sound.activeSelf);
		Assert.False(logo.transform.parent.gameObject.activeSelf);
		Assert.Equal(5, Host.Log.Count);
	}

	[Fact]
	public void M2_MainMenuOpening () {
		// Coming back from a game with level 4 stored: opening the menu is expected to reset
		// LevelSelected to 0, default Sound to 1, clear backFromGame and leave the logo tween off.
		SetCoins(70);
		PlayerPrefs.SetInt("LevelSelected", 4);
		MainMenu.backFromGame = true;
		MainMenu menu = BuildMenu();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelSelected", 9));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("70", menu.coinsText.text);
		Assert.Equal("on", menu.SoundBtn.GetComponent<RawImage>().texture.name);
		Assert.False(MainMenu.backFromGame);
		Assert.False(menu.logo.GetComponent<TweenPosition>().enabled);
		Transform easy = menu.modeSelection.transform.GetChild(0);
		// Back on buttons[3] brings the easy button in between 0.9 s and 1.6 s; a second press
		// returns the logo to y = 100 and the mode button to x = 0 within 0.6 s.
		menu.BackBtnPressed(menu.buttons[3]);
		Host.Run(0.9f);
		Assert.Equal(0f, easy.localPosition.x);
		Host.Run(0.7f);
		Assert.Equal(1f, easy.localPosition.x);
		menu.BackBtnPressed(menu.buttons[3]);
		Host.Run(0.6f);
		Assert.Equal(100f, menu.logo.transform.localPosition.y);
		Assert.Equal(0f, easy.localPosition.x);
	}

	[Fact]
	public void M3_SoundAndMusic () {
		MainMenu menu = BuildMenu();
		// Sound off is stored as 0, shows the off texture and stops the music; rebuilding the menu
		// reads the stored value back, so the state holds across loads.
		menu.SoundBtnPressed();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("off", menu.SoundBtn.GetComponent<RawImage>().texture.name);
		Assert.False(Music().isPlaying);
		menu = BuildMenu();
		Assert.Equal("off", menu.SoundBtn.GetComponent<RawImage>().texture.name);
		Assert.False(Music().isPlaying);
		menu.SoundBtnPressed();
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(Music().isPlaying);

		RawImage music = menu.MusicBtn.GetComponent<RawImage>();
		// Music off clears the button texture and makes it fully transparent rather than swapping
		// textures, and stops the music; a second press restores the on texture at alpha 1.
		menu.MusicBtnPressed();
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Null(music.texture);
		Assert.Equal(0f, music.color.a);
		Assert.False(Music().isPlaying);
		menu.MusicBtnPressed();
		Assert.Equal("on", music.texture.name);
		Assert.Equal(1f, music.color.a);
		Assert.True(Music().isPlaying);
	}

	[Fact]
	public void M4_ModeAndLevelChoice () {
		// Medium progress 3 means buttons 1 to 3 are usable and levels 4 to 8 show their unlock
		// marker.
		PlayerPrefs.SetInt("Medium", 3);
		MainMenu menu = BuildMenu();
		Transform levels = menu.LevelBtnParent.transform;
		menu.ModeSelect(menu.modeSelection.transform.GetChild(1).gameObject);
		Assert.Equal(GeneratePrisoners.GameLevel.Medium, GeneratePrisoners.currentGameLevel);
		Host.Run(1.1f);
		for (int i = 0; i < 8; i++) {
			Assert.Equal(i < 3, levels.GetChild(i).GetComponent<Button>().interactable);
			Assert.Equal(i >= 3, levels.GetChild(i).FindChild("unlock").gameObject.activeSelf);
		}
		// An object that is not one of the mode children leaves the chosen mode at Medium.
		menu.ModeSelect(Make("other"));
		Assert.Equal(GeneratePrisoners.GameLevel.Medium, GeneratePrisoners.currentGameLevel);

		Host.Run(1.5f);
		// After the choice the walkers head for the exit, the panel slides back to y = -500, and
		// scene 5 loads between 7.8 s (2.5 + 5.3) and 8.1 s after the choice.
		menu.LevelSelected(5);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelSelected"));
		Host.Run(2.5f);
		Assert.True(menu.player.transform.position.x > 0f && menu.Prisoner.transform.position.x > 0f);
		Assert.Equal(-500f, menu.LevelSelection.transform.localPosition.y);
		Host.Run(5.3f);
		Assert.DoesNotContain("LoadLevel 5", Host.Log);
		Host.Run(0.3f);
		Assert.Contains("LoadLevel 5", Host.Log);
	}

	[Fact]
	public void M5_BackAndSettings () {
		// With backFromGame set, the test waits 1.6 s, opens easy mode and expects the level panel
		// at y = 0; back then sends it to -500 and returns the easy button to x = 1.
		MainMenu.backFromGame = true;
		MainMenu menu = BuildMenu();
		Host.Run(1.6f);
		menu.ModeSelect(menu.modeSelection.transform.GetChild(0).gameObject);
		Host.Run(1.6f);
		Assert.Equal(0f, menu.LevelSelection.transform.localPosition.y);
		menu.BackBtnPressed(menu.buttons[3]);
		Host.Run(0.6f);
		Assert.Equal(-500f, menu.LevelSelection.transform.localPosition.y);
		Assert.Equal(1f, menu.modeSelection.transform.GetChild(0).localPosition.x);

		// The first press hides the logo and grows the popup to scale 1; the second press reverses
		// both.
		menu.settingsBtnPressed();
		Host.Run(0.6f);
		Assert.False(menu.logo.activeSelf);
		Assert.Equal(1f, menu.settingsPopup.transform.localScale.x);
		menu.settingsBtnPressed();
		Host.Run(0.6f);
		Assert.True(menu.logo.activeSelf);
		Assert.Equal(0f, menu.settingsPopup.transform.localScale.x);
	}

	[Fact]
	public void M6_LinksFeedbackPlayShop () {
		MainMenu menu = BuildMenu();
		// Rate and more-games each open one https address.
		menu.RateBtnPressed();
		menu.MoreGameBtnPressed();
		Assert.Equal(2, Host.Log.FindAll(line => line.StartsWith("OpenURL https://")).Count);
		// NotNow resets a stored feedback count of 3 to 0.
		PlayerPrefs.SetInt("FeedbackCount", 3);
		menu.NotNowPressed();
		Assert.Equal(0, PlayerPrefs.GetInt("FeedbackCount"));
		// Play shows the loading image and an interstitial at once; level 1 loads between 7.9 and
		// 8.1 seconds later.
		menu.PlayBtnPressed();
		Assert.True(menu.Loading.activeSelf);
		Assert.Contains("ShowInterstitial 1", Host.Log);
		Host.Run(7.9f);
		Assert.DoesNotContain("LoadLevel 1", Host.Log);
		Host.Run(0.2f);
		Assert.Contains("LoadLevel 1", Host.Log);
		// The log is cleared so the shop press can be checked as exactly a banner hide followed by
		// loading scene 6.
		Host.Log.Clear();
		menu = BuildMenu();
		menu.ShopBtnPressed();
		Assert.Equal(new[] { "HideBanner", "LoadLevel 6" }, Host.Log);
	}

	/// <summary>
	/// Builds the level-selection screen with 13 buttons, each with a Lockimage child and an unlock
	/// child whose cost text reads 100; M8 relies on that cost.
	/// </summary>
	static LevelSelection BuildLevelSelection () {
		LevelSelection select = null;
		Host.Load(() => {
			Make("BtnTap").AddComponent<AudioSource>();
			select = Make("LevelSelection").AddComponent<LevelSelection>();
			select.loadingimage = Off("Loading");
			select.CoinsText = Make("Coins").AddComponent<Text>();
			select.LevelBtnParent = Make("Levels");
			for (int i = 1; i <= 13; i++) {
				GameObject level = Make("Level" + i, select.LevelBtnParent.transform);
				level.AddComponent<Button>();
				Make("Lockimage", level.transform);
				Make("cost", Make("unlock", level.transform).transform).AddComponent<Text>().text = "100";
			}
		});
		Host.Step();
		return select;
	}

	[Fact]
	public void M7_LevelSelectionScreen () {
		// With UnlockedLevel 3, buttons 1 to 3 are usable and the rest show their lock image.
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		LevelSelection select = BuildLevelSelection();
		for (int i = 0; i < 13; i++) {
			Transform level = select.LevelBtnParent.transform.GetChild(i);
			Assert.Equal(i < 3, level.GetComponent<Button>().interactable);
			Assert.Equal(i >= 3, level.FindChild("Lockimage").gameObject.activeSelf);
		}
		// Expected build index per level number; index 0 pads the array so scenes[level] lines up
		// with the 1-based levels.
		int[] scenes = { 0, 2, 2, 3, 2, 4, 2, 5, 2, 2, 2, 7, 8, 9 };
		for (int level = 1; level <= 13; level++) {
			// A fresh screen and a cleared log for each level keep the two immediate entries at
			// indexes 0 and 1 and put the delayed load at index 2, between 3.9 and 4.1 seconds
			// after the press.
			select = BuildLevelSelection();
			Host.Log.Clear();
			select.LevelSelectBtnPressed(level);
			Assert.Equal(new[] { "HideBanner", "ShowInterstitial 2" }, Host.Log);
			Assert.True(select.loadingimage.activeSelf);
			Assert.Equal(level, PlayerPrefs.GetInt("LevelSelected"));
			Host.Run(3.9f);
			Assert.Equal(2, Host.Log.Count);
			Host.Run(0.2f);
			Assert.Equal("LoadLevel " + scenes[level], Host.Log[2]);
		}
		select = BuildLevelSelection();
		select.LevelSelectBtnPressed(4);
		// Next after choosing level 4 is expected to load the boat scene and store 6 as
		// CurrentLevel.
		select.NextBtnPressed();
		Host.Run(2.1f);
		Assert.Contains("LoadLevel BoatScene", Host.Log);
		Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
		select = BuildLevelSelection();
		// Back is expected to end the log with a load of build index 0.
		select.BackBtnPressed();
		Assert.Equal("LoadLevel 0", Host.Log[Host.Log.Count - 1]);
	}

	[Fact]
	public void M8_UnlockWithCoins () {
		// Unlocking the sixth button with 120 coins pays the cost of 100 and leaves 20; the
		// seventh then costs more than the balance, so it stays locked and the coins stay at 20.
		SetCoins(120);
		LevelSelection select = BuildLevelSelection();
		GameObject level = select.LevelBtnParent.transform.GetChild(5).gameObject;
		select.UnlockLevel(level);
		Assert.True(level.GetComponent<Button>().interactable);
		Assert.False(level.transform.FindChild("unlock").gameObject.activeSelf);
		Assert.Equal("20", select.CoinsText.text);
		level = select.LevelBtnParent.transform.GetChild(6).gameObject;
		select.UnlockLevel(level);
		Assert.False(level.GetComponent<Button>().interactable);
		Assert.True(level.transform.FindChild("unlock").gameObject.activeSelf);
		Assert.Equal(20, Currency.GetCoinAmount());
	}

	[Fact]
	public void M9_CoinBalance () {
		// The display follows the balance: 30 + 25 = 55, and deducting 100 from 55 stops at 0
		// instead of going negative, in the stored Coins pref as well.
		SetCoins(30);
		CurrenctTester tester = null;
		Host.Load(() => {
			tester = Make("Tester").AddComponent<CurrenctTester>();
			tester.displayObj = Make("Coins").AddComponent<Text>();
		});
		Host.Step();
		Assert.Equal("30", tester.displayObj.text);
		tester.AddCoins(25);
		Assert.Equal("55", tester.displayObj.text);
		tester.DeductCoins(100);
		Assert.Equal("0", tester.displayObj.text);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		tester.ChangeScene();
		Assert.Contains("LoadLevel CurrencyScene2", Host.Log);
	}

	[Fact]
	public void M10_QuitPopup () {
		QuitApp quit = null;
		Host.Load(() => {
			quit = Make("QuitApp").AddComponent<QuitApp>();
			quit.ExitPopup = Off("ExitPopup");
		});
		Host.Step();
		// Two Escape releases 0.5 s apart leave the popup shut; two within 0.1 s open it, pause
		// time and show an interstitial.
		Host.KeyUp(KeyCode.Escape);
		Host.Run(0.5f);
		Host.KeyUp(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.False(quit.ExitPopup.activeSelf);
		Host.KeyUp(KeyCode.Escape);
		Host.Run(0.1f);
		Host.KeyUp(KeyCode.Escape);
		Host.Step();
		Assert.True(quit.ExitPopup.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("ShowInterstitial 1", Host.Log);
		// ExitNo restores time scale 1 and hides the popup.
		quit.ExitNo();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(quit.ExitPopup.activeSelf);
		quit.ExitYes();
		Assert.Contains("Quit", Host.Log);

		// Unity's bool conversion is false for a destroyed object: after returning to scene 0 the
		// first QuitApp is expected to survive and the second to be gone.
		quit.ChangeToGamePlay();
		QuitApp second = null;
		Host.Load(() => second = Make("QuitApp2").AddComponent<QuitApp>());
		Host.Step();
		Assert.Contains("LoadLevel GamePlay", Host.Log);
		Application.LoadLevel(0);
		Host.Step();
		Assert.True(quit);
		Assert.False(second);
	}

	[Fact]
	public void M11_AdsPurchaseSignIn () {
		exampleScript buttons = null;
		RewardedVideoCallBack callback = null;
		PolicyBtnScript policy = null;
		Host.Load(() => {
			buttons = Make("Example").AddComponent<exampleScript>();
			callback = Make("Rewarded").AddComponent<RewardedVideoCallBack>();
			callback.rewardedText = Make("Text").AddComponent<Text>();
			policy = Make("Policy").AddComponent<PolicyBtnScript>();
		});
		Host.Step();
		// Console output is captured because the purchase and reward callbacks report only by
		// writing lines; the finally block puts the real writer back even if a call throws, so
		// later tests are unaffected.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			buttons.purchaseIAppItem();
			ConsoliAds.Instance.CompleteRewardedVideo();
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Purchase Cancelled with SKU::", output.ToString());
		Assert.Contains("User shall be reawarded Here.", output.ToString());
		// purchaseSuccess is private, so reflection reads it to confirm the cancelled purchase
		// left it false.
		Assert.False((bool)typeof(exampleScript).GetField("purchaseSuccess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(buttons));

		buttons.showBanner();
		buttons.hideBanner();
		buttons.showExitAd();
		buttons.showRewardedVideo();
		buttons.showPauseAd();
		buttons.showGamePlayAd();
		buttons.showMainMenu();
		buttons.logEvent();
		buttons.sendFeedbackEmail();
		buttons.rateApp();
		buttons.showAcievements();
		buttons.showLeaderboard();
		// GetRange(2, 13) skips the two entries logged before the button presses and compares the
		// next 13 in order.
		Assert.Equal("showBanner,hideBanner,showExitAd,logScreen showExitAd,showRewardedVideo,showAd PAUSE,showAd GAMEPLAY,showAd MAINMENU,logScreen testScene,sendFeedbackEmail,openRateApp,showAcievements,showLeaderboard ".Split(','), Host.Log.GetRange(2, 13));

		callback.OnRewardedComplete();
		Assert.Equal("In My Rewarded Complete Method", callback.rewardedText.text);
		policy.BtnClicked();
		Assert.Equal("OpenURL http://lanlevik.com/privacy.html", Host.Log[Host.Log.Count - 1]);
	}

	[Fact]
	public void M12_LoadingHintCostume () {
		// SelectedCostume 2 picks costumes[1], the texture named second, so the pref counts from
		// 1.
		PlayerPrefs.SetInt("SelectedCostume", 2);
		Image bar = null;
		GameObject hint = null;
		SkinnedMeshRenderer body = null;
		Host.Load(() => {
			bar = Make("Bar").AddComponent<Image>();
			bar.fillAmount = 0f;
			bar.gameObject.AddComponent<LoadingBar>();
			hint = Make("Hint");
			hint.AddComponent<HintDisable>().disableTime = 2f;
			body = Make("Hero").AddComponent<SkinnedMeshRenderer>();
			body.gameObject.AddComponent<CostumeChanger>().costumes = new[] { new Texture(), new Texture { name = "second" } };
		});
		// After 2.1 s the loading bar is expected between 0.52 and 0.53, the hint hidden by its 2
		// s timer and the costume applied.
		Host.Run(2.1f);
		Assert.InRange(bar.fillAmount, 0.52f, 0.53f);
		Assert.False(hint.activeSelf);
		Assert.Equal("second", body.material.mainTexture.name);
		// Reactivating the hint restarts its timer: it is still shown at 1.9 s and hidden by 2.1
		// s.
		hint.SetActive(true);
		Host.Run(1.9f);
		Assert.True(hint.activeSelf);
		Host.Run(0.2f);
		Assert.False(hint.activeSelf);
	}
}
