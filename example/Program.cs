using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part (registers the scenes, runs frames, gives the player's input)
/// and plays mission 1 from the mission map, printing one line a step.
/// </summary>
public static class Program
{
	private const float FrameTime = 0.02f;

	public static int Main()
	{
		try
		{
			Play();
			return 0;
		}
		catch (TimeoutException e)
		{
			Console.WriteLine(e.Message);
			return 1;
		}
	}

	/// <summary>Runs frames until done holds, or fails naming the step.</summary>
	private static void Until(string step, Func<bool> done, int frames = 1000)
	{
		for (int i = 0; i < frames; i++)
		{
			if (done()) return;
			Engine.Frame(FrameTime);
		}
		if (!done()) throw new TimeoutException($"step '{step}' did not happen within {frames} frames");
	}

	private static void SceneLoaded(string name)
	{
		Until("load " + name, () => SceneManager.GetActiveScene().name == name);
		Console.WriteLine($"scene loaded: {name}");
	}

	private static void Play()
	{
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene(0);
		SceneLoaded("MainMenu");
		Until("show the mission table", () => MapController.mapController != null && MapController.mapController.MissionID.text != "");
		var map = MapController.mapController;
		Console.WriteLine($"mission table: {map.MissionID.text} | {map.MissionName.text} | {map.MissionDescription.text} | {map.MissionReward.text}");

		var mission1 = Array.Find(map.levels, l => l.ID == 1);
		mission1.SelectMission();
		Console.WriteLine($"selected mission {map.SelectLevelID}");
		map.StartLevel();
		SceneLoaded("Loading");
		SceneLoaded("Mission1");

		Engine.Frame(FrameTime);
		var player = UnityEngine.Object.FindObjectOfType<Player3D>();
		var throttle = UnityEngine.Object.FindObjectOfType<Slider>();
		throttle.value = 50;
		player.ChangeSpeed(throttle);
		Until("reach speed", () => player.m_Speed >= 5);
		Console.WriteLine($"speed {player.m_Speed:0.0} of top speed {player.MaxSpeed}");

		var enemy = UnityEngine.Object.FindObjectOfType<Enemy3D>();
		player.Shoot();
		int health = enemy.m_Health;
		Until("destroy the enemy", () =>
		{
			if (enemy.m_Health != health) Console.WriteLine($"enemy health {health = enemy.m_Health}");
			return enemy == null;
		});
		player.EndShoot();
		var ui = UiController.UIInstance;
		Until("show the win screen", () => ui.WinCanvas.activeSelf, 600);
		Console.WriteLine("win screen shown");

		ui.newLevel();
		SceneLoaded("MainMenu");
		Engine.Frame(FrameTime);
		Console.WriteLine($"back on the map: money {PlayerPrefs.GetInt("TotalMoney")}, current mission {PlayerPrefs.GetInt("CurrentLevelID")}, table: {MapController.mapController.MissionID.text}");
	}
}
