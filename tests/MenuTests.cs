using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	private static OptionsChangeGraphics GraphicsOption()
	{
		var option = Scenes.Make("Graphics").AddComponent<OptionsChangeGraphics>();
		option.text = Scenes.Label("GraphicsLabel");
		return option;
	}

	[Fact]
	public void GraphicsOptionCyclesWithWrapAndSaves()
	{
		PlayerPrefs.SetInt("language", 1);
		PlayerPrefs.SetInt("CheckLanguage", 1);
		PlayerPrefs.SetInt("Graphics", 2);
		Scenes.Settings();
		var option = GraphicsOption();
		Frame();
		Assert.Equal("High", option.text.text);
		Assert.Equal(2, QualitySettings.GetQualityLevel());

		option.ChangeRight();
		Assert.Equal(("Low", 0, 0), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
		Assert.True(GameController.gameController.Low);
		option.ChangeLeft();
		Assert.Equal(("High", 2, 2), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
		option.ChangeLeft();
		Assert.Equal(("Medium", 1, 1), (option.text.text, QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Graphics")));
	}
}
