/*
 * Drives the mission UI controller on the test engine and checks canvas visibility, time scale,
 * the ads recorded in Appodeal.Shown and the scene each button loads. Each test builds the flight
 * scene through the Play helpers, steps frames, calls UiController methods and asserts on the
 * resulting state.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Play
{
	/// <summary>
	/// Counts the entries in Shown that equal the given ad constant, so one recorded bottom banner
	/// gives 1.
	/// </summary>
	private static int Count(int ad) => Appodeal.Shown.FindAll(t => t == ad).Count;

	[Fact]
	public void PauseStopsTimeWithABannerAndContinueResumes()
	{
		Ship();
		var ui = Object.FindObjectOfType<UiController>();
		// Toggling the fail screen on and off before the first frame must leave Shown empty.
		ui.failCanvas();
		ui.failCanvas();
		Assert.Empty(Appodeal.Shown);
		Frame();
		ui.Pause();
		Assert.Equal((0f, true, false), (Time.timeScale, ui.pauseCanvas.activeSelf, ui.mainCanvas.activeSelf));
		Assert.Equal(1, Count(Appodeal.BANNER_BOTTOM));
		ui.Continue();
		Assert.Equal((1f, false, true), (Time.timeScale, ui.pauseCanvas.activeSelf, ui.mainCanvas.activeSelf));
		// Continue must remove the banner, since Shown has to be empty again.
		Assert.Empty(Appodeal.Shown);
	}

	[Fact]
	public void FailScreenTogglesAndShowsTheInterstitialOnTheFirstFailureOnly()
	{
		Ship();
		Frame();
		var ui = UiController.UIInstance;
		ui.failCanvas();
		Assert.Equal((true, 0f, 1), (ui.FailCanvas.activeSelf, Time.timeScale, Count(Appodeal.INTERSTITIAL)));
		ui.failCanvas();
		Assert.Equal((false, 1f), (ui.FailCanvas.activeSelf, Time.timeScale));
		// The third call reopens the screen, but the interstitial count stays at 1.
		ui.failCanvas();
		Assert.Equal((true, 1), (ui.FailCanvas.activeSelf, Count(Appodeal.INTERSTITIAL)));
	}

	[Fact]
	public void WinShowsOnceAndNextRestartAndExitLoadTheirScenes()
	{
		Scenes.Settings();
		Engine.AddScene(0, "MainMenu", () => { });
		Engine.AddScene(3, "Mission3", () => Scenes.Flight());
		PlayerPrefs.SetInt("CurrentLevelID", 3);
		SceneManager.LoadScene(3);
		Frame();
		Frame();
		var ui = UiController.UIInstance;
		ui.winCanvas();
		ui.winCanvas();
		Assert.Equal((true, 0f, 1), (ui.WinCanvas.activeSelf, Time.timeScale, Count(Appodeal.INTERSTITIAL)));
		// The timer text rounds halves to the even neighbour, so 2.5 shows "2" and 3.5 shows "4".
		ui.SetTimer(2.5f);
		Assert.Equal("2", TimerText());
		ui.SetTimer(3.5f);
		Assert.Equal("4", TimerText());

		ui.Restart();
		Frame();
		Frame();
		// The restart destroys the old controller, which Unity's overloaded equality reports as
		// null.
		Assert.True(ui == null);
		Assert.Equal((3, false), (Application.loadedLevel, UiController.UIInstance.WinCanvas.activeSelf));
		UiController.UIInstance.newLevel();
		Frame();
		// newLevel must load MainMenu, raise CurrentLevelID from 3 to 4 and set the reward flag.
		Assert.Equal(("MainMenu", 4, true), (SceneManager.GetActiveScene().name, PlayerPrefs.GetInt("CurrentLevelID"), GameController.ISGetReward));

		SceneManager.LoadScene(3);
		Frame();
		Frame();
		UiController.UIInstance.Exit();
		Frame();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	private static string TimerText() => System.Array.Find(Object.FindObjectsOfType<Text>(), t => t.name == "Timer").text;
}
