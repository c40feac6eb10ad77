/*
 * Base class that resets the shared test host and static game flags before each test and offers
 * helpers for building objects and setting coins.
 */
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, as after a fresh start of the game.
public abstract class SceneTest {
	protected SceneTest () {
		// xUnit creates an instance per test; statics outlive instances, so they are cleared here.
		Host.Reset();
		HealthScript.prisonerDeathCount = 0;
		LogoAnim.OnAnimDone = false;
		MainMenu.backFromGame = false;
		GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Easy;
		Currency.GetCoinAmount();
	}

	protected static GameObject Make (string name, Transform parent = null, string tag = "Untagged", bool active = true) {
		return FightScene.Make(name, parent, tag, active);
	}

	protected static GameObject Off (string name, Transform parent = null) {
		return FightScene.Make(name, parent, "Untagged", false);
	}

	protected static void SetCoins (int coins) {
		PlayerPrefs.SetInt("Coins", coins);
		Currency.GetCoinAmount();
	}
}
