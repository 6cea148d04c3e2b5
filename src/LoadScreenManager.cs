using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// Two-step loading: LoadScene opens the loading scene at index 24, whose Start then loads
/// SceneToLoad asynchronously behind a fade and a progress bar.
/// </summary>
public class LoadScreenManager : MonoBehaviour
{
    private static int loadingSceneIndex = 24;        //Сцена под загрузкой
    /// <summary>
    /// -1 means no target; the loading scene then does nothing.
    /// </summary>
    public static int SceneToLoad = -1;               //Сена под загрузкой
    private Scene currentScene;
    private AsyncOperation operation;
    private LoadSceneMode loadSceneMode;              //Режим под загрузкой
    public ThreadPriority loadTheadPriority;          //Приоритет Сцены под загрузкой
    public Image progressBar;                         //Полоса загрузки
    public Image fadeOvellay;                         //Чистый Image чтобы заполняться
    public AudioListener audioList;                   //Не trigger аудио для переходов
    private float time = 1;                           //Время затемнения в переходе
    private float fadeDuration = 0.25f;

    //Загружает Сцену Под Загрузкой
    public static void LoadScene(int _level)
    {
        // Raised for the synchronous switch to the loading scene; StartOperation replaces it with
        // loadTheadPriority.
        Application.backgroundLoadingPriority = ThreadPriority.High;
        SceneToLoad = _level;                         //Номер текущей сцены в переходе 
        SceneManager.LoadScene(loadingSceneIndex);    //Загружает Сцену состоящяю из Новой и Старой(загрузки), 
    }
    private void Start()
    {
        //Сбрасываем масштаб времени и выбираем режим загрузки
        Time.timeScale = 1f;
        // Always Single here, so the Additive branches below never run unless this line changes.
        loadSceneMode = LoadSceneMode.Single;

       // Если Сцена под загрузкой небыла определенна или равна отриц.числам, то выходит
        if (SceneToLoad < 0)
        {
            return;
        }

        //Включаем fadeOvellay
        fadeOvellay.gameObject.SetActive(true);

        //Текущий сцене присваиваем значение, что отличает рабочие сцены от загружочных
        currentScene = SceneManager.GetActiveScene();

        StartCoroutine(LoadAsync(SceneToLoad));
    }
    IEnumerator LoadAsync(int _level)
    {
        //Сперва обнуляем progressBar, вторым Действием делаем плавный переход, далае ждем время бездействия и в 3-ем действие запускаем операцию LoadSceneAsync
        progressBar.fillAmount = 0f;
        FadeIn();
        // Waits before loading so the fade can finish; time is 1 second and the fade in lasts 0.5.
        yield return new WaitForSeconds(time);
        StartOperation(_level);

        //Здесь постепенно заполняем полосу progressBar.
        float lastProgress = 0f;
        while (!DoneLoading())
        {
            yield return null;

            // Bar is updated only when the progress changes.
            if (!Mathf.Approximately(operation.progress, lastProgress))
            {
                progressBar.fillAmount = operation.progress;
                lastProgress = operation.progress;

            }
        }

        //В аддитивном режиме отключаем аудио сцены загрузки.
        if (loadSceneMode == LoadSceneMode.Additive)
        {
            audioList.enabled = false;
        }
        // Set to 1 because in Single mode progress stops at 0.9.
        progressBar.fillAmount = 1f;                        //Полоса progressBar заполнена до 1
        yield return new WaitForSeconds(time);              //Ждем время бездействия  
        FadeOut();                                          //Плавный переход в чёрный цвет
        yield return new WaitForSeconds(time);              //Ждем время бездействия 

        //если режим аддитивный, выгружает старую сцену. В противном случае активирует новую сцену
        if (loadSceneMode == LoadSceneMode.Additive)
        {
            SceneManager.UnloadScene(currentScene.name);
        }
        else
        {
            // Activation was held back in StartOperation; releasing it here swaps to the new scene
            // after the fade out.
            operation.allowSceneActivation = true;
        }
    }
    private void FadeOut()
    {
        // The final true ignores time scale, so the fade runs even while paused.
        fadeOvellay.CrossFadeAlpha(1f, fadeDuration, true);
    }
    private void FadeIn()
    {
        fadeOvellay.CrossFadeAlpha(0f, fadeDuration * 2, true);
    }
    private void StartOperation(int _level)                  //Запускает Операцию в виде загрузка новой сцены
    {
        Application.backgroundLoadingPriority = loadTheadPriority;
        operation = SceneManager.LoadSceneAsync(_level, loadSceneMode);
        if (loadSceneMode == LoadSceneMode.Single)
        {
            // Keeps the loaded scene inactive until the fade out is done; progress then stops at
            // 0.9.
            operation.allowSceneActivation = false;
        }
    }
    private bool DoneLoading()                                // В режиме Аддитивный возвратит true, если процесс завершен, в режиме Единственный, если сцена почти загружена
    {//(При allowSceneActivation = false progress доходит только до 0.9)
        // Additive mode waits for isDone; Single mode treats 0.9 as loaded, since progress never
        // passes it while activation is held.
        return loadSceneMode == LoadSceneMode.Additive && operation.isDone || loadSceneMode == LoadSceneMode.Single && operation.progress >= .9f;
    }
}
