using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
//обработка события инверсии (переворота камеры)

public class OptionsChangeInverse : MonoBehaviour {

	public Text text;//визуальный отобразитель

	//тексты для русского языка 
	private string RusYes = "Вкл.";
	private string RusNo = "Выкл.";
	//тексты для английского языка 
	private string EngYes = "On";
	private string EngNo = "Off";

	public bool Inverse;//состояние инверсии
		
	/// <summary>
	/// Copies the stored flag and saves it again right away, so opening the menu always writes the
	/// preference.
	/// </summary>
	void Start () {
		//в начале игры определяе состояние камеры
		if(GameController.gameController.inverse) Inverse = true; else Inverse = false;//если значение сьутина true то Inverse = true, если false то Inverse = false
		//обработчик событий текстового отображателя
		SetChanges ();
	}

	//слово [Вкл./On] для языка
	string Yes
	{
		// The text follows the Rus flag when it is read, so calling SetChanges after a language
		// switch updates it.
		get
		{
			if(GameController.gameController.Rus)
			{
				return RusYes;
			}
			else
			{
				return EngYes;
			}
		}
	}

	//слово [Выкл./Off] для языка
	string No
	{
		get
		{
			if(GameController.gameController.Rus)
			{
				return RusNo;
			}
			else
			{
				return EngNo;
			}
		}
	}

	//обработка событий текстового отображателя
	public void SetChanges(){
		//если переменная инвес = true
		if (Inverse) {
			GameController.gameController.inverse = true;//инверсия камеры включена
			// The saved value is 0 when inversion is on and 1 when it is off, and readers of
			// "Inverse" must use the same mapping.
			PlayerPrefs.SetInt("Inverse",0);//сохраняем для других сцен и в настройках 
			//отображение дейсвуещего действия
			text.text = Yes;
		} 
		//если переменная инвес = false
		else {
			GameController.gameController.inverse = false;//инверсия камеры выключена
			PlayerPrefs.SetInt("Inverse",1);//сохраняем для других сцен и в настройках 
			//отображение дейсвуещего действия
			text.text = No;
		}
	}

	//метод инвертирования камеры
	public void Change(){
		//при каждом вызове переменная инверт перпеключается
		Inverse = !Inverse;
		//обработчик событий текстового отображателя
		SetChanges ();
	}
}
