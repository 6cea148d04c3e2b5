/*
 * Runs a timed collection level: a countdown is shown through UiController, and when it drops
 * below zero the level is won once and the countdown stops. Objects tagged 'Bocks' are recounted
 * every frame into CurCountAstronauts. Collecting goes through TakeAustronaut, which sets GoToShip
 * when an astronaut object is assigned, and the next Update destroys that object and counts it.
 * The player's death calls failCanvas, and LateUpdate then refills the player's health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelControllerGold : MonoBehaviour
{
    public GameObject TimerImage;
    public int MaxCountAstronauts;
    public int CurCountAstronauts;
    public float Timer;
    public float ContinueTimer;
    public bool GoToShip = false;
    public bool GoShip { get => GoToShip; set => GoToShip = value; }
    /// <summary>
    /// Set in Start to the running instance, so other scripts can reach this controller statically.
    /// </summary>
    public static LevelControllerGold LevelSaveController;
    public int Bocks;
    public Transform PlayerSaveSpot;
    private GameObject currentAstronaut;
    public int countSavedAstronauts = 0;
    public int money;
    private float winTimer;
    bool isGameOver;
    public AudioClip click;
    private AudioSource Audio;
    private Player3D player;
    private UiController Uicontroller;
    public bool Turet = true;
    void Start()
    {
        Uicontroller = FindObjectOfType<UiController>();
        player = FindObjectOfType<Player3D>();
        FindObjectOfType<Turret>().GetComponent<Collider>().enabled = false;
        Audio = GetComponent<AudioSource>();
        LevelSaveController = this;
        CurCountAstronauts = GameObject.FindGameObjectsWithTag("Bocks").Length;
        MaxCountAstronauts = GameObject.FindGameObjectsWithTag("Bocks").Length;
    }
    void Update()
    {
        // The timer image shows only while the game runs and hides when the time scale is zero, as
        // during a pause.
        if (Time.timeScale > 0)
        {
            TimerImage.SetActive(true);
        }
        else
        {
            TimerImage.SetActive(false);
        }
        CurCountAstronauts = GameObject.FindGameObjectsWithTag("Bocks").Length;
        if (!isGameOver)
        {
            Timer -= Time.deltaTime;
            UiController.UIInstance.SetTimer(Timer);

            //Если время вышло, than
            if (Timer < 0)
            {
                // Setting isGameOver stops the countdown and the rescue step, so winCanvas is
                // requested only once here.
                isGameOver = true;
                winTimer = Timer;
                FindObjectOfType<UiController>().winCanvas();
            }

            //Если Миньен зашел в корабль, Destroy мини игрока и добавляем очки(спасение)
            if (GoToShip)
            {
                Destroy(currentAstronaut.gameObject);
                countSavedAstronauts++;
                GoShip = false;
            }
        }
        if (player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
    }
    public GameObject Austronaut
    {
        get
        {
            return currentAstronaut;
        }
        set
        {
            currentAstronaut = value;
        }
    }
    public void TakeAustronaut()
    {
        Audio.PlayOneShot(click);
        // The money bonus is added to the saved TotalMoney on every call, whether or not an
        // astronaut is assigned.
        PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + money);
        if (currentAstronaut != null)      //Спасен ли он ?
        {
            GoToShip = true;
        }
    }
    private void LateUpdate()
    {
        if (player.m_Health <= 0)
        {
            player.m_Health = player.MaxHealth;
        }
    }
}
