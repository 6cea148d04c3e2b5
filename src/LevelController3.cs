/*
 * Decides win or fail each frame for a level with a chase target. A catch by the chase object or
 * an empty 'enemy' count hides the enemy HP bar and panel, then calls winCanvas after the TimerWin
 * delay. Because of the else, winning takes precedence over failing in the same frame.
 */
using UnityEngine;

public class LevelController3 : MonoBehaviour
{
    [SerializeField]
    private int MaxCountEnemy;
    private Pogonya pogonya;
    private Player3D Player;
    private UiController Uicontroller;
    private EnemyPogonya EnemyPogonya;
    private Enemy3D Enemy;
    public float minHp;
    public float TimerWin = 5f;
    void Start()
    {
        Player = FindObjectOfType<Player3D>();
        Enemy = FindObjectOfType<Enemy3D>();
        pogonya = FindObjectOfType<Pogonya>();
        Uicontroller = FindObjectOfType<UiController>();
        EnemyPogonya = FindObjectOfType<EnemyPogonya>();
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        Enemy.ToFriend = false;
        Uicontroller.HPBar = true;
    }
    void Update()
    {
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        if (pogonya.check || MaxCountEnemy == 0)
        {
            Uicontroller.HpBarEnemy.SetActive(false);
            Uicontroller.Panel.SetActive(false);
            TimerWin -= Time.deltaTime;
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
            }
        }
        else if (EnemyPogonya.m_Health <= minHp || Player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
            // Restoring the target's health right after the fail call clears that fail condition
            // from the next frame on.
            EnemyPogonya.m_Health = EnemyPogonya.StartingHealth;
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
