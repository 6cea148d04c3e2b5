/*
 * Runs a level where every 'enemy' must be removed while a chase target is kept alive. An empty
 * 'enemy' count leads to winCanvas after TimerWin seconds, and the player's death or the target's
 * health falling to 30 or below calls failCanvas.
 */
using UnityEngine;

public class LevelController9 : MonoBehaviour
{
    [SerializeField]
    public int MaxCountEnemy;
    public int CountEnemy;
    public bool DestroyEnemy;
    private GameObject currentEnemy;
    private Player3D Player;
    private UiController Uicontroller;
    private  Enemy3D Enemy;
    private  EnemyPogonya Enemypogonya;
    public float TimerWin = 5f;
    void Start()
    {
        Player = FindObjectOfType<Player3D>();
        Uicontroller = FindObjectOfType<UiController>();
        Enemy = FindObjectOfType<Enemy3D>();
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        Enemypogonya = FindObjectOfType<EnemyPogonya>();
        Uicontroller.HPBar = true;
    }

    void Update()
    {
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        if (MaxCountEnemy == 0)
        {
            TimerWin -= Time.deltaTime;
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
            }
        }
        // The 30 threshold is fixed here rather than taken from an inspector field.
        if (Player.m_Health <= 0 || Enemypogonya.m_Health <= 30)
        {
            Uicontroller.failCanvas();
            // Resetting the target's health right after the fail call keeps the fail condition
            // from carrying into later frames.
            Enemypogonya.m_Health = Enemypogonya.StartingHealth;
        }
        if (Enemypogonya.m_Health <= 30)
        {
            Uicontroller.HpBarEnemy.SetActive(false);
            Uicontroller.Panel.SetActive(false);
        }
    }
    private void LateUpdate()
    {
        if (Player.m_Health <= 0)
        {
            Player.m_Health = Player.MaxHealth;
        }
    }
}
