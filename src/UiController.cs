/*
 * Runs the in-game UI: the pause, fail and win screens, the player health bar and the timer text,
 * with the time scale and ad calls tied to each screen. Start publishes the instance in
 * UIInstance, sets the time scale to 1 and fills the health bar from the player's Player3D. Other
 * code then calls the public methods as events happen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiController : MonoBehaviour
{
    public static UiController UIInstance;

    [SerializeField]
    private Pogonya pogonya;

 
    public float ContinueTimer = 30.0f;

    private bool winShown = false;
    private bool failAdShown = false;
    
    [SerializeField]
    public GameObject pauseCanvas;
    [SerializeField]
    public GameObject mainCanvas;
    [SerializeField]
    public GameObject FailCanvas;
    [SerializeField]
    public GameObject WinCanvas;
    [SerializeField]
    public GameObject HpBarEnemy;
    
    public Image Healthbar;
    [SerializeField]
    public GameObject Panel;
    private int playerHealth;
    private GameObject player;
    [SerializeField]
    private GameObject SaveButton;

    public Text hptext;
    public bool HPBar = false;

    [SerializeField]
    private Text TimerText;
    
    public bool isPaused;
    public bool isFailCanvas;
    public bool isWinCanvas;

    public bool failContinue;
    public AudioClip click;
	private AudioSource Audio;

   
    void Start()
    {
        Audio = GetComponent<AudioSource> ();
        pogonya = FindObjectOfType<Pogonya>();
        UIInstance = this;
        SaveButton.SetActive(false);
        Time.timeScale = 1;
		player = GameObject.FindGameObjectWithTag ("Player");
		playerHealth = player.GetComponent<Player3D> ().MaxHealth;
        UpdateHealthBar(player.GetComponent<Player3D>().MaxHealth, player.GetComponent<Player3D>().m_Health);
    }

    void Update()
    {
        if (HPBar)
        {
            // While the enemy bar is enabled, it and Panel show only above a 0.2 time scale. Once
            // time drops to that or below, time is forced to a full stop.
            if (Time.timeScale > 0.2f)
            {
                HpBarEnemy.SetActive(true);
                Panel.SetActive(true);
            }
            else
            {
                Panel.SetActive(false);
                HpBarEnemy.SetActive(false);
                Time.timeScale = 0;
            }
        }
    }
    
    public void SetTimer(float _timer)
    {
        // Convert.ToInt64 rounds to the nearest whole number, with ties going to even, so 12.5
        // shows 12 and 13.5 shows 14.
        TimerText.text = System.Convert.ToInt64(_timer).ToString();
        
    }

    public void UpdateHealthBar(int _startingHealth, int _currentHealth)
    {
		playerHealth = player.GetComponent<Player3D> ().MaxHealth;
        // The fill is the current value over the starting value; for example, 75 of 100 gives
        // 0.75.
        Healthbar.fillAmount = (float)_currentHealth / (float)_startingHealth;
        hptext.text = _currentHealth.ToString();
    }
    public void Pause()
    {
		Audio.PlayOneShot (click);
        // Toggles, so the same call both pauses and resumes. Continue relies on this to resume
        // after hiding the banner.
        isPaused = !isPaused;
        if (isPaused)
        {
            GetComponent<ADS>().ShowBanner();
           
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        pauseCanvas.SetActive(isPaused);
        mainCanvas.SetActive(!isPaused);
    }
    public void Continue()
    {
        GetComponent<ADS>().HideBanner();
		Audio.PlayOneShot (click);
        Pause();
    }
    public void failCanvas()
    {
        isFailCanvas = !isFailCanvas;
        if (isFailCanvas)
        {
            FailCanvas.SetActive(true);
            Time.timeScale = 0;
            // The interstitial shows only on the first failure after a scene load, because a
            // reload creates a fresh instance with the flag reset.
            if (!failAdShown)
            {
                failAdShown = true;
                GetComponent<ADS>().ShowInterstitial();
                
            }
        }
        else
        {
            FailCanvas.SetActive(false);
            Time.timeScale = 1;
        }
        FailCanvas.SetActive(isFailCanvas);
    }

    public void winCanvas()
    {
        Time.timeScale = 0;

        // Stops time on every call, but shows the ad and the win screen only once.
        if (!winShown)
        {
            winShown = true;
            GetComponent<ADS>().ShowInterstitial();
            WinCanvas.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void ContinueFail()
    {
        GetComponent<ADS>().ShowRewardedVideo();
		Audio.PlayOneShot (click);
    }

	public void VideoViewed()
	{
		// Toggles the fail screen off when it is open and gives SaveLevelController a fresh
		// ContinueTimer, which is 30 by default.
		failCanvas ();
		FindObjectOfType<SaveLevelController>().Timer = ContinueTimer;

	}

    public void Restart()
    {

		Audio.PlayOneShot (click);
        Application.LoadLevel(Application.loadedLevel);
    }
    public void Exit()
    {
		Audio.PlayOneShot (click);
        Application.LoadLevel("MainMenu");
    }

    public void newLevel()
    {
		Audio.PlayOneShot (click);
        GameController.ISGetReward = true;
        PlayerPrefs.SetInt("MainMenu", 0);//set to open main menu directly only after upgrade
        // Advances the saved level index by one before returning to the menu.
        PlayerPrefs.SetInt("CurrentLevelID", PlayerPrefs.GetInt("CurrentLevelID") + 1);
        Application.LoadLevel("MainMenu");
    }
}
