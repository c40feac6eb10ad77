using System;
using UnityEngine;

/// <summary>
/// The start: plays Easy level 1 of the fight game in the scene that FightScene builds, doing the
/// engine's part (frames, contacts, button presses), and prints what happens.
/// </summary>
public static class Program {
	public static void Main () {
		PlayerPrefs.SetInt("LevelSelected", 1);
		Application.LoadLevel(1);
		FightScene scene = FightScene.Build(1);
		Console.WriteLine("== Easy level 1: coins " + Currency.GetCoinAmount() + ", unlocked level " + PlayerPrefs.GetInt("UnlockedLevel", 1));

		Host.Run(0.5f);
		GameObject prisoner = scene.Prisoners()[0];
		HealthScript health = prisoner.GetComponent<HealthScript>();
		Console.WriteLine("== a prisoner is out: health " + health.currentHealth + ", counter " + scene.Counter.text);

		Collider bat = scene.PlayerBat.GetComponent<Collider>();
		Collider body = prisoner.GetComponent<CapsuleCollider>();
		scene.Buttons.Attack1Down();
		Host.Step();
		for (int hit = 1; hit <= 10 && !health.isDead; hit++) {
			Host.Trigger("OnTriggerEnter", bat, body);
			Host.Step();
			Console.WriteLine("== bat hit " + hit + ": prisoner health " + health.currentHealth + ", bar " + health.Bar.transform.localScale.y.ToString("F2"));
		}
		scene.Buttons.Attack1Up();
		Host.Run(3.5f);
		Console.WriteLine("== the prisoner is down: counter " + scene.Counter.text + ", exit open " + scene.LevelEndCollider.activeSelf);

		scene.Player.transform.position = scene.LevelEndCollider.transform.position;
		Host.Trigger("OnTriggerEnter", scene.LevelEndCollider.GetComponent<Collider>(), scene.Player.GetComponent<CapsuleCollider>());
		Host.Step();
		Console.WriteLine("== the player reaches the exit: success screen " + scene.SuccessScreen.activeSelf);
		Console.WriteLine("== coins " + Currency.GetCoinAmount() + ", unlocked level " + PlayerPrefs.GetInt("UnlockedLevel", 1));
	}
}
