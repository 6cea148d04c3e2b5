/*
 * Runs one mission's win and fail rules each frame from live tag counts. The level fails when the
 * chase object reports a catch or the player's health reaches zero, and it is won a TimerWin delay
 * after the last 'enemy' object is gone. While the chase object's medvedko flag is set, the
 * Medvedko object switches from its chase script to its Enemy3D script for a timed spell, then
 * switches back. LateUpdate clears the catch flag and refills the player's health after Update has
 * read them.
 */
using UnityEngine;

public class LevelController20 : MonoBehaviour
{
    [SerializeField] public GameObject Medvedko;
    /// <summary>
    /// Holds the live number of 'enemy'-tagged objects, recounted every frame, rather than a fixed
    /// maximum.
    /// </summary>
    public int MaxCountEnemy;
    public int MaxCountEnemyPogonya;
    public int CountEnemy;
    public bool DestroyEnemy = false;
    private GameObject currentEnemy;
    private Player3D Player;
    private Enemy3D Enemy;
    private UiController Uicontroller;
    private EnemyPogonya Enemypogonya;
    private Pogonya pogonya;
    public bool Die;
    public GameObject enemy;
    public Transform spawn;
    private bool reinforced;
    public float TimerMedvedko = 75f;
    /// <summary>
    /// Working countdown; Start and each reset fill it from the public TimerMedvedko.
    /// </summary>
    float m_TimerMedvedko = 75f;
    public float TimerWin = 5f;
    void Start()
    {
        m_TimerMedvedko = TimerMedvedko;
        Player = FindObjectOfType<Player3D>();
        Uicontroller = FindObjectOfType<UiController>();
        Enemypogonya = FindObjectOfType<EnemyPogonya>();
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        MaxCountEnemyPogonya = GameObject.FindGameObjectsWithTag("EnemyPogonya").Length;
        Enemy = FindObjectOfType<Enemy3D>();
        pogonya = FindObjectOfType<Pogonya>();
        Uicontroller.HPBar = true;
        Die = false;
    }
    void Update()
    {
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;             //Когда все убиты
        MaxCountEnemyPogonya = GameObject.FindGameObjectsWithTag("EnemyPogonya").Length;    //Когда догонит или Player убьют
        if (pogonya.check || Player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
        if (MaxCountEnemy == 0)
        {
            // Once set, Die is never cleared here, so the Medvedko switching below stops for the
            // rest of the level.
            Die = true;
            TimerWin -= Time.deltaTime;
            // With TimerWin at 5, winCanvas is first called about 5 seconds after the count hits
            // zero, and again on each frame after that while the count stays zero.
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
            }
        }
        if (!Die)
        {
            if (pogonya.medvedko && MaxCountEnemy > 0)
            {
                // The spell lasts TimerMedvedko seconds of play; with 75, the scripts swap back
                // about 75 seconds after the flag is first seen, and the chase speed returns to
                // 10.
                m_TimerMedvedko -= Time.deltaTime;
                Medvedko.GetComponent<Enemy3D>().enabled = true;
                Medvedko.GetComponent<EnemyPogonya>().enabled = false;
                pogonya.StartingSpeed = 0;

                if (m_TimerMedvedko < 0)
                {
                    Medvedko.GetComponent<Enemy3D>().enabled = false;
                    Medvedko.GetComponent<EnemyPogonya>().enabled = true;
                    m_TimerMedvedko = TimerMedvedko;
                    pogonya.medvedko = false;
                    pogonya.StartingSpeed = 10;
                }
            }
        }

        // The first time exactly one "enemy" remains, 10 copies are spawned at the spawn point,
        // once.
        if (Medvedko && MaxCountEnemy == 1 && !reinforced)
        {
            reinforced = true;
            for (int i = 0; i < 10; i++)
            {
                Instantiate(enemy, this.spawn.position, Medvedko.transform.rotation);
            }
        }

    }
    private void LateUpdate()
    {
        if (pogonya.check)
        {
            pogonya.check = false;
        }
        if (Player.m_Health <= 0)
        {
            Player.m_Health = Player.MaxHealth;
        }
    }
}
