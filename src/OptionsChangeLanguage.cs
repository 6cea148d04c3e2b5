using UnityEngine;
using UnityEngine.UI;
//смена языка
//унаследованные текста
public class OptionsChangeLanguage : MonoBehaviour {

	public Text LanduageText;//текст отобраюажщии зыки 
	private ChangeLanguage[] languageTexts;//массив унаследованных текстов
	private OptionsChangeGraphics GraphicsObject;//подключение объекта!
	private OptionsChangeInverse InverseObject;//подключение объекта!
	private string Eng = "English";//название языка на английском
	private string Rus= "Русский";//название языка не русском
	//в начале узнаем какой язык !!!
	void Start(){
		//обьекты с унаследованными текстами
		languageTexts = FindObjectsOfType(typeof(ChangeLanguage)) as ChangeLanguage[];
		// These are found once at start, and Change calls both without a null check, so both must
		// be in the scene.
		GraphicsObject = FindObjectOfType(typeof(OptionsChangeGraphics)) as OptionsChangeGraphics;
		InverseObject = FindObjectOfType(typeof(OptionsChangeInverse)) as OptionsChangeInverse;
		//в начале игры определеям какой язык
		if(GameController.gameController.Eng){
			//отображаем название 
			LanduageText.text = Eng;
		}else{
			//отображаем название
			LanduageText.text = Rus;
		}
	}
	// метод обработки событий кнопки
	public void Change(){
		//определяем какой текст в текстовом отображатлелем
		if(LanduageText.text == Eng){
		// The label on screen decides which way to switch, so the label and the Rus/Eng flags must
		// stay in step.
		LanduageText.text = Rus;//отображаем название языка
		GameController.gameController.Rus = true;//язык на русском
		GameController.gameController.Eng = false;//на английском = false
		// Saved as 0 for Russian and 1 for English.
		PlayerPrefs.SetInt("language",0);//сохраняем для других сцен и в настройках 
		}else{
			LanduageText.text = Eng;//отображаем название языка
			GameController.gameController.Rus = false;//на русском false
			GameController.gameController.Eng = true;//язык на анлгийском
			PlayerPrefs.SetInt("language",1);//сохраняем для других сцен и в настройках 
		}
		//перебираем массив унаследованных текстов
		for(int a=0;a<languageTexts.Length;a++){
			//вызываем обработчик событий
			languageTexts[a].Change();
		}
		//вызываем обработчик событий графики
		GraphicsObject.SetGraphics();
		// Refreshing the other options shows their labels in the new language and also saves their
		// current values again.
		InverseObject.SetChanges ();
	}
}
