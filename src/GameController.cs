/*
 * Keeps one persistent controller that applies first-run defaults, fixes the language from the
 * system language once, and mirrors the stored inverse, graphics and language settings into public
 * flags. The first instance survives scene loads, and later copies destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public static GameController gameController;
	public static int CurrentLevel;
	public static bool ISGetReward;
	public Level[] levels;
	public bool Low;
	public bool Medium = true;
	public bool High;
	public bool Rus;
	public bool Eng;
	public bool inverse = true;
	
	void Awake () {
		// Runs once per device: money starts at 0 and "lazer" is owned.
		if(PlayerPrefs.GetInt("firstStartcontroller") == 0)
		{
			PlayerPrefs.SetInt("TotalMoney",0); // Стартовые деньги на первом запуске игры
			PlayerPrefs.SetInt("lazer",1);
			PlayerPrefs.SetInt("firstStartcontroller",1);
		}
		Rus = false;
		Eng = false;
		// The language is decided once: 0 for a Russian, Belarusian or Ukrainian system, otherwise
		// 1. After that, the stored value is used.
		if(PlayerPrefs.GetInt("CheckLanguage") == 0){
			if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian || Application.systemLanguage == SystemLanguage.Ukrainian){
				PlayerPrefs.SetInt("language",0);
			}else{
					PlayerPrefs.SetInt("language",1);
				}
			PlayerPrefs.SetInt("CheckLanguage",1);
		}
		// An unset "Inverse" key reads as 0, so inverse defaults to true.
		if(PlayerPrefs.GetInt("Inverse") == 0){
			inverse = true;
		}else{
				inverse = false;
			}
		// Values 0, 1 and 2 set the matching flag and quality level, and an unset key means Low.
		// Any other value leaves the flags and quality level as they were.
		if(PlayerPrefs.GetInt("Graphics") == 0){
			Low = true;
			Medium = false;
			High = false;
			QualitySettings.SetQualityLevel(0);
		}else if(PlayerPrefs.GetInt("Graphics") == 1){
				Low = false;
				Medium = true;
				High = false;
				QualitySettings.SetQualityLevel(1);
			}else if(PlayerPrefs.GetInt("Graphics") == 2){
				Low = false;
				Medium = false;
				High = true;
				QualitySettings.SetQualityLevel(2);
			}
		if(PlayerPrefs.GetInt("language") == 0){
			Rus = true;
		}else{
				Eng = true;
			}
		if(gameController == null){
			gameController = this;
			}else if(gameController != this){
			Destroy(gameObject);
			}
		DontDestroyOnLoad(gameObject);
		// This writes to the surviving instance, so a duplicate's Awake in a new scene still
		// refreshes its Level list.
		gameController.levels = FindObjectsOfType<Level>();
	}
}
