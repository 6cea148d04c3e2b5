/*
 * Checks the mission map in the main menu scene: markers on level nodes, the mission table texts,
 * paying mission rewards, and the loading scene that opens a selected mission. The map is reached
 * through MapController.mapController and its levels array. The scene tests first register
 * numbered scenes with Scenes.Register and then load them by index.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests : Play
{
	/// <summary>
	/// Finds a map node by its ID rather than by its position in the array.
	/// </summary>
	private static Level Node(int id) => Array.Find(MapController.mapController.levels, l => l.ID == id);

	/// <summary>
	/// Returns the active state of a node's first three children, its marker objects.
	/// </summary>
	private static bool[] Markers(int id)
	{
		var t = Node(id).transform;
		return new[] { t.GetChild(0).gameObject.activeSelf, t.GetChild(1).gameObject.activeSelf, t.GetChild(2).gameObject.activeSelf };
	}

	[Fact]
	public void MapMarksLevelsAndShowsTheTableInTheCurrentLanguage()
	{
		Scenes.MainMenu();
		Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelID"));
		// On the first map start the current level is 1, and node 1 shows only its second marker.
		Assert.Equal(new[] { false, true, false }, Markers(1));

		Engine.Reset();
		// These prefs set up a later visit at level 2, with the language already chosen; language
		// 0 is the Russian texts.
		PlayerPrefs.SetInt("FirstMapStart", 1);
		PlayerPrefs.SetInt("CurrentLevelID", 2);
		PlayerPrefs.SetInt("CheckLanguage", 1);
		Scenes.MainMenu();
		Frame();
		var map = MapController.mapController;
		// Each node shows one marker: level 1 before the current level shows the first, level 2
		// the second and level 3 the third.
		Assert.Equal(new[] { true, false, false }, Markers(1));
		Assert.Equal(new[] { false, true, false }, Markers(2));
		Assert.Equal(new[] { false, false, true }, Markers(3));
		Assert.Equal(("Карта миссий", "Миссия 2", "Первая кровь", "Первая кровь: брифинг", "Награда: 200"),
			(map.MissionMapTitle.text, map.MissionID.text, map.MissionName.text, map.MissionDescription.text, map.MissionReward.text));

		// Selecting a node updates the selected ID and the table texts at once, with mission 3
		// rewarding 300.
		Node(3).SelectMission();
		Assert.Equal((3, "Миссия 3", "Награда: 300"), (map.SelectLevelID, map.MissionID.text, map.MissionReward.text));
		Node(1).SelectMission();
		Frame();
		Assert.Equal((1, "Миссия 1"), (map.SelectLevelID, map.MissionID.text));
	}

	[Fact]
	public void RewardIsPaidOnceAndNothingForAnUnknownLevel()
	{
		Scenes.MainMenu();
		Frame();
		// Level 2's reward of 200 is paid once the flag is set and a frame passes. The second
		// frame shows that it is not paid twice.
		GameController.CurrentLevel = 2;
		GameController.ISGetReward = true;
		Frame();
		Frame();
		Assert.Equal(200, PlayerPrefs.GetInt("TotalMoney"));
		// Level 9 has no map node, so nothing is paid, yet the flag is still cleared.
		GameController.CurrentLevel = 9;
		GameController.ISGetReward = true;
		Frame();
		Assert.Equal(200, PlayerPrefs.GetInt("TotalMoney"));
		Assert.False(GameController.ISGetReward);
	}

	[Fact]
	public void StartingAMissionRunsTheLoadingScreenThenOpensItsScene()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		Frame();
		Frame();
		Node(1).SelectMission();
		// Starting a mission first opens the Loading scene, which is scene index 24.
		MapController.mapController.StartLevel();
		Frame();
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
		Frame();
		var screen = UnityEngine.Object.FindObjectOfType<LoadScreenManager>();
		Assert.True(screen.fadeOvellay.gameObject.activeSelf);
		Assert.Equal((0f, 0f), (screen.progressBar.fillAmount, screen.fadeOvellay.color.a));
		// The bar fills over about a second, and the fade then reaches full alpha a second later.
		// Only after that does scene 1 load, with CurrentLevel set to 1.
		Seconds(1.1f);
		Assert.Equal(1f, screen.progressBar.fillAmount);
		Seconds(1f);
		Assert.Equal(1f, screen.fadeOvellay.color.a);
		Assert.Equal(24, Application.loadedLevel);
		Seconds(1f);
		Assert.Equal((1, 1), (Application.loadedLevel, GameController.CurrentLevel));
	}

	[Fact]
	public void LoadingScreenDoesNothingWhenNoSceneWasAskedFor()
	{
		Scenes.Register();
		// Opening the loading scene directly leaves it in place for 5 seconds with the fade
		// overlay hidden.
		SceneManager.LoadScene(24);
		Frame();
		Seconds(5);
		Assert.Equal(24, Application.loadedLevel);
		Assert.False(UnityEngine.Object.FindObjectOfType<LoadScreenManager>().fadeOvellay.gameObject.activeSelf);
	}
}
