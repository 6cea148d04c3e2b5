/*
 * Checks the settings handled by the persistent GameController and the option widgets: first-start
 * defaults from the UI culture, graphics quality, stick inversion and language. Settings are
 * applied to PlayerPrefs and QualitySettings, and the controller keeps a single instance across
 * scene loads. Menu navigation and the delayed click sound are checked as well. Language 1 is
 * English and 0 is Russian, as the asserts show.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
	private static OptionsChangeGraphics GraphicsOption()
	{
		var option = Scenes.Make("Graphics").AddComponent<OptionsChangeGraphics>();
		option.text = Scenes.Label("GraphicsLabel");
		return option;
	}

	private static OptionsChangeInverse InverseOption()
	{
		var option = Scenes.Make("Inverse").AddComponent<OptionsChangeInverse>();
		option.text = Scenes.Label("InverseLabel");
		return option;
	}

	/// <summary>
	/// Marks the language as chosen and sets it to English, so labels read in English.
	/// </summary>
	private static void English()
	{
		PlayerPrefs.SetInt("language", 1);
		PlayerPrefs.SetInt("CheckLanguage", 1);
	}

	[Fact]
	public void FirstStartSeedsDefaultsAndLaterStartKeepsSettings()
	{
		// The culture is saved and restored in the finally block, so the change does not leak into
		// other tests.
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			// On a first start the uk-UA culture selects Russian. The defaults are the owned
			// laser, language 0, quality 0 with Low set, and inversion on.
			CultureInfo.CurrentUICulture = new CultureInfo("uk-UA");
			var first = Scenes.Settings();
			Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("lazer"), PlayerPrefs.GetInt("language"), QualitySettings.GetQualityLevel()));
			Assert.True(first.Rus && first.Low && first.inverse);

			Engine.Reset();
			// Under de-DE the first start does not select Russian.
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			Assert.False(Scenes.Settings().Rus);

			Engine.Reset();
			// Once firstStartcontroller is set, the saved money and graphics level are kept. Note
			// that an Inverse pref of 1 yields inverse false.
			foreach (var key in new[] { "firstStartcontroller", "CheckLanguage", "Inverse" }) PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.SetInt("TotalMoney", 700);
			PlayerPrefs.SetInt("Graphics", 2);
			var later = Scenes.Settings();
			Assert.Equal((700, 2), (PlayerPrefs.GetInt("TotalMoney"), QualitySettings.GetQualityLevel()));
			Assert.True(later.Rus && later.High && !later.inverse);
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	[Fact]
	public void OneSettingsObjectSurvivesSceneLoads()
	{
		Engine.AddScene(0, "MainMenu", () => Scenes.Settings());
		Engine.AddScene(1, "Mission1", () => { Scenes.Mission(null, 1, "Training", "Обучение", 100); Scenes.Settings(); });
		SceneManager.LoadScene(0);
		Frame();
		var first = GameController.gameController;
		SceneManager.LoadScene(1);
		Frame();
		Frame();
		Assert.Equal("Mission1", SceneManager.GetActiveScene().name);
		// The controller created in scene 0 is the one still live in Mission1, only one exists,
		// and its levels are the Level objects in the new scene.
		Assert.True(first != null && GameController.gameController == first);
		Assert.Single(Object.FindObjectsOfType<GameController>());
		Assert.Equal(Object.FindObjectsOfType<Level>(), first.levels);
	}

	[Fact]
	public void GraphicsOptionCyclesWithWrapAndSaves()
	{
		English();
		PlayerPrefs.SetInt("Graphics", 2);
		Scenes.Settings();
		var option = GraphicsOption();
		Frame();
		Assert.Equal("High", option.text.text);
		Assert.Equal(2, QualitySettings.GetQualityLevel());

		// The options wrap around 0–2: right from High gives Low, and left from Low gives High,
		// then Medium. Each step sets both the quality level and the Graphics pref.
		option.ChangeRight();
		Assert.Equal(("Low", 0, 0), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
		Assert.True(GameController.gameController.Low);
		option.ChangeLeft();
		Assert.Equal(("High", 2, 2), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
		option.ChangeLeft();
		Assert.Equal(("Medium", 1, 1), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
	}

	[Fact]
	public void InverseOptionTogglesAndTheNextShipPitchesTheOtherWay()
	{
		English();
		Scenes.Settings();
		var option = InverseOption();
		Frame();
		// The label reads On while the Inverse pref is 0; toggling sets the pref to 1 and the
		// label to Off.
		Assert.Equal(("On", 0), (option.text.text, PlayerPrefs.GetInt("Inverse")));
		option.Change();
		Assert.Equal(("Off", 1), (option.text.text, PlayerPrefs.GetInt("Inverse")));

		// A ship created after the toggle reads invers −1, so full Vertical input tilts its right
		// axis upward.
		var ship = Scenes.Flight();
		Engine.SetAxis("Vertical", 1);
		Frame();
		Assert.Equal(-1, ship.invers);
		Assert.True(ship.transform.right.y > 0);
	}

	[Fact]
	public void LanguageSwitchRelabelsEveryTextBothWays()
	{
		English();
		Scenes.Settings();
		var pair = Scenes.Make("Title").AddComponent<ChangeLanguage>();
		pair.RusText = Scenes.Make("Rus");
		pair.EngText = Scenes.Make("Eng");
		var graphics = GraphicsOption();
		var inverse = InverseOption();
		var language = Scenes.Make("Language").AddComponent<OptionsChangeLanguage>();
		language.LanduageText = Scenes.Label("LanguageLabel");
		Frame();
		Assert.Equal("English", language.LanduageText.text);
		Assert.True(pair.EngText.activeSelf && !pair.RusText.activeSelf);

		// Each change flips the language pref and relabels every listed text at once, including
		// the active Rus or Eng object and the option labels.
		language.Change();
		Assert.Equal(("Русский", 0), (language.LanduageText.text, PlayerPrefs.GetInt("language")));
		Assert.True(pair.RusText.activeSelf && !pair.EngText.activeSelf);
		Assert.Equal(("Низкое", "Вкл."), (graphics.text.text, inverse.text.text));

		language.Change();
		Assert.Equal(("English", 1), (language.LanduageText.text, PlayerPrefs.GetInt("language")));
		Assert.True(pair.EngText.activeSelf && !pair.RusText.activeSelf);
		Assert.Equal(("Low", "On"), (graphics.text.text, inverse.text.text));
	}

	[Fact]
	public void BackOpensTheMainMenuAndClickSoundsAfterItsTimer()
	{
		Engine.AddScene(0, "MainMenu", () => { });
		Engine.AddScene(5, "Hangar", () => { });
		SceneManager.LoadScene(5);
		Frame();
		// BackToMainMenu loads scene 0 from the hangar scene.
		Scenes.Make("Back").AddComponent<Back>().BackToMainMenu();
		Frame();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		var clicker = Scenes.Make("Clicker");
		var audio = clicker.AddComponent<AudioSource>();
		var click = clicker.AddComponent<Click>();
		click.click = new AudioClip();
		// The click plays after a delay of between 0.9 and 1.1 seconds, and only once.
		Seconds(0.9f);
		Assert.Empty(audio.Played);
		Seconds(0.2f);
		Assert.Same(click.click, Assert.Single(audio.Played));
	}
}
