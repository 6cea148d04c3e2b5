using UnityEngine;
using UnityEngine.UI;
//скрипт смены графики

public class OptionsChangeGraphics : MonoBehaviour {

	public Text text;//текст отображающий текущую графику
	/// <summary>
	/// Always 0, 1 or 2, the same number used for the quality level and the saved "Graphics" value.
	/// </summary>
	private int index;//позиция текста

	//строки с названием графики на русском
	private string RusLow = "Низкое";
	private string RusMedium = "Среднее";
	private string RusHigh = "Высокое";

	//строки с названием графики на английском
	private string EngLow = "Low";
	private string EngMedium = "Medium";
	private string EngHigh = "High";

	/// <summary>
	/// If none of the three flags is set, index stays 0, so low quality is applied and saved.
	/// </summary>
	void Start(){
		//определяем текущее качество графики
		if(GameController.gameController.Low){index = 0;}//если низкое качество графики выбрано
			else{if(GameController.gameController.Medium){index = 1;}//если среднее качество графики выбрано
			else{if(GameController.gameController.High){index = 2;}}	}//если высокое качество графики выбрано
		//вызываем объявленную функцию
		SetGraphics();
		
	}

	//название низкой графики на текущем языке
	string Low
	{
		// The label is chosen when it is read, and any language other than Russian shows the
		// English text.
		get
		{
			if(GameController.gameController.Rus)
			{
				return RusLow;
			}
			else
			{
				return EngLow;
			}
		}
	}

	//название средней графики на текущем языке
	string Medium
	{
		get
		{
			if(GameController.gameController.Rus)
			{
				return RusMedium;
			}
			else
			{
				return EngMedium;
			}
		}
	}

	//название высокой графики на текущем языке
	string High
	{
		get
		{
			if(GameController.gameController.Rus)
			{
				return RusHigh;
			}
			else
			{
				return EngHigh;
			}
		}
	}

	//Собыятия при нажатии кнопки
	public void ChangeRight(){
		//увеличиваем единицу
		index++;
		//проверка на границы
		if(index > 2){index = 0;}//если выход за массив после увеличения
		//выполняем задачу объявленной функцией
		SetGraphics();
	}

	//события при нажатии кнопки
	public void ChangeLeft(){
		// Moving left from low wraps to high, and moving right from high wraps to low.
		index--;//уменьшаем единицу
		//проверка на границы
		if(index < 0){index = 2;}//если выход за массив после уменьшения
		//выполняем задачу объявленной функцией
		SetGraphics();
	}

	//обработка событий графики
	public void SetGraphics(){
		//извлекаем инеднкс(массив) графики 
		switch(index){

			// Each case leaves exactly one of the three flags set, so Start can recover the index
			// later.
			case(0):
					GameController.gameController.Low = true;//присваиваем значение
					GameController.gameController.Medium = false;//присваиваем значение
					GameController.gameController.High = false;//присваиваем значение
					PlayerPrefs.SetInt("Graphics", 0);//сохраняем для других сцен и в настройках 
					// The same number is used for the quality level, the saved value and the
					// index.
					QualitySettings.SetQualityLevel(0);//текуший уровень графики (низкий)
					// The label is read in the current language, so a language switch must call
					// SetGraphics again to update it.
					text.text = Low;//присваиваем текуший текст в отображатель графики
					break;

			case(1):
					GameController.gameController.Low = false;//присваиваем значение
					GameController.gameController.Medium = true;//присваиваем значение
					GameController.gameController.High = false;//присваиваем значение
					PlayerPrefs.SetInt("Graphics", 1);//сохраняем для других сцен и в настройках 
					QualitySettings.SetQualityLevel(1);//текуший уровень графики (средний)
					text.text = Medium;//присваиваем текуший текст в отображатель графики
					break;

			case(2):
					GameController.gameController.Low = false;//присваиваем значение
					GameController.gameController.Medium = false;//присваиваем значение
					GameController.gameController.High = true;//присваиваем значение
					PlayerPrefs.SetInt("Graphics", 2);//сохраняем для других сцен и в настройках 
					QualitySettings.SetQualityLevel(2);//текуший уровень графики (высокий)
					text.text = High;////присваиваем текуший текст в отображатель графики
					break;
		}
	}
}
