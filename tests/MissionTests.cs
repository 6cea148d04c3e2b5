/*
 * Checks the win and fail rules of each mission controller type against a shared pattern. Player
 * death or a mission-specific loss shows the fail screen, which the test closes with failCanvas()
 * before going on. The win condition then shows the win screen about five seconds later, except
 * for the collection missions, which win as asserted in each test. Theories run the same scenario
 * across several LevelController types, and the escort and hunt cases use chasers built by
 * EnemyTests.Chase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
	private static UiController Ui => UiController.UIInstance;

	private static MonoBehaviour Rules(Type type) => (MonoBehaviour)Scenes.Make("Rules").AddComponent(type);

	private static void WinsFiveSecondsLater()
	{
		// The win screen must still be hidden at 4.8 seconds and shown by 5.2 seconds.
		Seconds(4.8f);
		Assert.False(Ui.WinCanvas.activeSelf);
		Seconds(0.4f);
		Assert.True(Ui.WinCanvas.activeSelf);
	}

	/// <summary>The fail screen is up after a frame; it is closed again, as a continue does.</summary>
	private static void Fails()
	{
		Frame();
		Assert.True(Ui.FailCanvas.activeSelf);
		// Closing the fail screen lets the same test go on to check the next rule.
		Ui.failCanvas();
	}

	private static GameObject Pickup(string tag, Vector3 position)
	{
		// The pickup's tag is also its name. It gets a trigger collider so the ship can collect
		// it.
		var pickup = Scenes.Make(tag, null, tag);
		pickup.AddComponent<Collider>().isTrigger = true;
		pickup.transform.position = position;
		return pickup;
	}

	[Fact]
	public void TutorialHintsHideOnTheirActionsAndTheWinFollowsTheLastEnemy()
	{
		Scenes.Settings();
		Scenes.Mission1();
		Frame();
		var player = UnityEngine.Object.FindObjectOfType<Player3D>();
		var tutorial = UnityEngine.Object.FindObjectOfType<LevelController1>();
		var throttle = UnityEngine.Object.FindObjectOfType<Slider>();
		// A throttle of 20 hides only the speed hint. Shooting, the boost and vertical input hide
		// the other three hints in a single frame.
		throttle.value = 20;
		player.ChangeSpeed(throttle);
		Frame();
		Assert.False(tutorial.SpeedTraining.activeSelf);
		Assert.True(tutorial.ShootTraining.activeSelf && tutorial.UltraSpeedTraining.activeSelf && tutorial.GPTraining.activeSelf);
		player.Shoot();
		player.ultraspeed();
		Engine.SetAxis("Vertical", 0.3f);
		Frame();
		Assert.False(tutorial.ShootTraining.activeSelf || tutorial.UltraSpeedTraining.activeSelf || tutorial.GPTraining.activeSelf);
		player.TakeDamage(100);
		Fails();
		UnityEngine.Object.FindObjectOfType<Enemy3D>().TakeDamage(100);
		Frame();
		WinsFiveSecondsLater();
	}

	[Theory]
	[InlineData(typeof(LevelController5))]
	[InlineData(typeof(LevelController12a))]
	[InlineData(typeof(LevelController14))]
	public void KillAllFailsAtZeroHealthAndWinsAfterTheLastEnemy(Type type)
	{
		var player = Ship();
		// The enemy is 300 units away, far enough not to ram the ship.
		var enemy = Scenes.Enemy(new Vector3(300, 0, 0));
		Rules(type);
		Frame();
		player.TakeDamage(100);
		Fails();
		enemy.TakeDamage(100);
		Frame();
		WinsFiveSecondsLater();
	}

	[Theory]
	[InlineData(typeof(LevelController3), 40, true)]
	[InlineData(typeof(LevelController6), 40, true)]
	[InlineData(typeof(LevelController9), 30, false)]
	[InlineData(typeof(LevelController11), 50, false)]
	[InlineData(typeof(LevelController13), 30, false)]
	public void EscortFailsAtTheThresholdOrDeathAndWinsWhenDone(Type type, int threshold, bool winsOnChase)
	{
		var player = Ship();
		var escorted = EnemyTests.Chase("Friend", new Vector3(0, 0, 1000));
		var enemy = Scenes.Enemy(new Vector3(0, 0, -300));
		enemy.Friend = escorted.gameObject;
		var rules = Rules(type);
		// Only LevelController3 and 6 take their threshold from a minHp field.
		if (type == typeof(LevelController3) || type == typeof(LevelController6)) Engine.Set(rules, "minHp", (float)threshold);
		Frame();
		// One point above the threshold does not fail; exactly at the threshold it does. One frame
		// after the fail screen is closed, the escorted ship's health is back at 100.
		escorted.m_Health = threshold + 1;
		Frame();
		Assert.False(Ui.FailCanvas.activeSelf);
		escorted.m_Health = threshold;
		Fails();
		Frame();
		Assert.Equal(100, escorted.m_Health);
		player.TakeDamage(100);
		Fails();
		// LevelController3 and 6 win when the chase is flagged as ended; the others win when the
		// enemy dies.
		if (winsOnChase) UnityEngine.Object.FindObjectOfType<Pogonya>().check = true;
		else enemy.TakeDamage(100);
		Frame();
		WinsFiveSecondsLater();
	}

	[Theory]
	[InlineData(typeof(LevelController8))]
	[InlineData(typeof(LevelControllerPogonya))]
	public void HuntFailsWhenTheChaseEndsOrAtDeathAndWinsAfterTheKill(Type type)
	{
		var player = Ship();
		var hunted = EnemyTests.Chase("EnemyPogonya", new Vector3(0, 0, 1000));
		Rules(type);
		Frame();
		// In a hunt, flagging the chase as ended fails the mission.
		UnityEngine.Object.FindObjectOfType<Pogonya>().check = true;
		Fails();
		player.TakeDamage(100);
		Fails();
		hunted.TakeDamage(100);
		Frame();
		WinsFiveSecondsLater();
	}

	[Fact]
	public void HoldFailsAtDeathAndWinsAfterItsTimeInASaveSpot()
	{
		var player = Ship();
		Scenes.Enemy(new Vector3(0, 0, -300));
		Rules(typeof(LevelController10));
		Frame();
		player.TakeDamage(100);
		Fails();
		// A trigger spot of radius 3 at the origin sets player.saveSpots, and the win follows five
		// seconds later.
		Pickup("saveSpots", Vector3.zero).GetComponent<Collider>().radius = 3;
		Frame();
		Assert.True(player.saveSpots);
		WinsFiveSecondsLater();
	}

	[Theory]
	[InlineData(typeof(LevelController12b), 3)]
	[InlineData(typeof(LevelController20), 10)]
	public void MedvedkoFightsForItsTimeThenChasesAndReinforcementsCome(Type type, int reinforcements)
	{
		var player = Ship();
		// The player is moved away and given a huge health pool so the fighter cannot end the
		// test.
		player.transform.position = new Vector3(0, 500, 0);
		player.MaxHealth = player.m_Health = 1000000;
		var chaser = EnemyTests.Chase("EnemyPogonya", new Vector3(0, 0, 5), new Vector3(0, 0, 1000));
		// A single object carries both the chaser and a fighter. The controller enables one and
		// disables the other, which the asserts read.
		var fighter = chaser.gameObject.AddComponent<Enemy3D>();
		fighter.enabled = false;
		fighter.ShootSpawn = chaser.transform;
		fighter.impactEffect = fighter.muzzleEffect = Scenes.Prefab("Flash", 1);
		var first = Scenes.Enemy(new Vector3(300, 0, 0));
		var second = Scenes.Enemy(new Vector3(-300, 0, 0));
		first.enabled = second.enabled = false;
		var rules = Rules(type);
		Engine.Set(rules, "Medvedko", chaser.gameObject);
		var reinforcement = Scenes.Prefab("Reinforcement");
		reinforcement.tag = "enemy";
		Engine.Set(rules, "enemy", reinforcement);
		Engine.Set(rules, "spawn", Scenes.Make("Spawn").transform);
		var pogonya = UnityEngine.Object.FindObjectOfType<Pogonya>();
		Seconds(1);
		// During the first phase the fighter runs and the chase is stopped at speed 0. After 75
		// seconds they swap, and the chase runs at speed 10.
		Assert.True(pogonya.medvedko && fighter.enabled && !chaser.enabled);
		Assert.Equal(0, pogonya.StartingSpeed);
		pogonya.check = true;
		Fails();
		player.m_Health = 0;
		Fails();
		Seconds(75);
		Assert.True(!pogonya.medvedko && !fighter.enabled && chaser.enabled);
		Assert.Equal(10, pogonya.StartingSpeed);

		// Destroying the first enemy brings in 3 or 10 reinforcements, giving 1 + N tagged
		// enemies. Once every enemy but one is gone, removing the last one triggers the win.
		UnityEngine.Object.Destroy(first.gameObject);
		Frame();
		Frame();
		Assert.Equal(1 + reinforcements, GameObject.FindGameObjectsWithTag("enemy").Length);
		var left = GameObject.FindGameObjectsWithTag("enemy");
		foreach (var enemy in left[1..]) UnityEngine.Object.Destroy(enemy);
		Frame();
		Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
		UnityEngine.Object.Destroy(left[0]);
		Frame();
		WinsFiveSecondsLater();
	}

	/// <summary>
	/// Builds a collection controller with its timer, a reward of 25 per pickup and a TimerImage. A
	/// turret is also placed in the scene.
	/// </summary>
	private static T Collection<T>(float timer) where T : MonoBehaviour
	{
		FlightTests.Turret<Turret, bullet>(1);
		var rules = Scenes.Make("Rules");
		rules.AddComponent<AudioSource>();
		var collection = rules.AddComponent<T>();
		Engine.Set(collection, "TimerImage", Scenes.Make("TimerImage"));
		Engine.Set(collection, "Timer", timer);
		Engine.Set(collection, "money", 25);
		return collection;
	}

	[Fact]
	public void RescuePaysAndCountsEachAstronautAndWinsWhenAllAreSaved()
	{
		var player = Ship();
		var rescue = Collection<SaveLevelController>(60);
		var astronauts = new[] { Pickup("Astronaut", new Vector3(0, 50, 0)), Pickup("Astronaut", new Vector3(0, -50, 0)) };
		Frame();
		// The controller counts the Astronaut pickups in the scene, here two.
		Assert.Equal(2, rescue.MaxCountAstronauts);
		foreach (var astronaut in astronauts)
		{
			astronaut.transform.position = player.transform.position;
			Frame();
			Frame();
			Assert.True(astronaut == null);
		}
		// Each rescue pays 25, so 2 × 25 = 50. The win follows in the frame after the last rescue.
		Assert.Equal((2, 50), (rescue.countSavedAstronauts, PlayerPrefs.GetInt("TotalMoney")));
		Frame();
		Assert.True(Ui.WinCanvas.activeSelf);
	}

	[Fact]
	public void RescueFailsWhenTimeRunsOutOrAtDeathAndContinueGivesTimeBack()
	{
		var player = Ship();
		var rescue = Collection<SaveLevelController>(1);
		Pickup("Astronaut", new Vector3(0, 50, 0));
		Seconds(1.2f);
		Assert.True(Ui.FailCanvas.activeSelf);
		// ContinueFail closes the fail screen, restores time scale 1 and resets the timer to 30.
		Ui.ContinueFail();
		Assert.Equal((false, 1f, 30f), (Ui.FailCanvas.activeSelf, Time.timeScale, rescue.Timer));
		player.TakeDamage(100);
		Fails();
	}

	[Fact]
	public void GoldPaysAndCountsEachBoxAndWinsWhenTimeRunsOut()
	{
		var player = Ship();
		var gold = Collection<LevelControllerGold>(3);
		var box = Pickup("Bocks", new Vector3(0, 50, 0));
		Pickup("Bocks", new Vector3(0, -50, 0));
		Frame();
		box.transform.position = player.transform.position;
		Frame();
		Frame();
		Assert.True(box == null);
		// One box counts once and pays 25. Death fails without a win, and the win comes when the
		// 3-second timer runs out.
		Assert.Equal((1, 1, 25), (gold.countSavedAstronauts, gold.CurCountAstronauts, PlayerPrefs.GetInt("TotalMoney")));
		player.TakeDamage(100);
		Fails();
		Assert.False(Ui.WinCanvas.activeSelf);
		Seconds(3);
		Assert.True(Ui.WinCanvas.activeSelf);
	}
}
