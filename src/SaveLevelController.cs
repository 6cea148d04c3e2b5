/*
 * Runs a timed rescue level where every 'Astronaut'-tagged object counted at Start must be saved
 * before the countdown ends. TakeAustronaut plays a click, adds money to the saved total and, if
 * an astronaut is assigned, sets GoToShip; the next Update destroys that astronaut and adds one to
 * the saved count. Saving them all wins once and stops the countdown, while running out of time or
 * the player's death calls failCanvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveLevelController : MonoBehaviour
{
    public GameObject TimerImage;
    public int MaxCountAstronauts;
    public float Timer;
    public float ContinueTimer;
    public bool GoToShip = false;
    public bool GoShip { get => GoToShip; set => GoToShip = value; }
    public static SaveLevelController SaveController;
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
        SaveController = this;
        MaxCountAstronauts = GameObject.FindGameObjectsWithTag("Astronaut").Length;
    }
    void Update()
    {
        if (Time.timeScale > 0)
        {
            TimerImage.SetActive(true);
        }
        else
        {
            TimerImage.SetActive(false);
        }
        if (!isGameOver)
        {
            Timer -= Time.deltaTime;
            UiController.UIInstance.SetTimer(Timer);

            //Если время вышло, than
            if (Timer < 0 && MaxCountAstronauts != countSavedAstronauts)
            {
                FindObjectOfType<UiController>().failCanvas();
                // Clamping to zero keeps the shown timer at 0, but isGameOver stays false, so the
                // timer goes negative again on the next frame and this fail call repeats.
                Timer = 0;
            }
            // The win check comes before the rescue step, so with 3 astronauts the third rescue is
            // counted in one frame and the win is seen in the next.
            if (MaxCountAstronauts == countSavedAstronauts)
            {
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
        // The money bonus is added on every call, even when no astronaut is assigned.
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
