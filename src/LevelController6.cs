/*
 * Decides win or fail each frame for a level with a chase target and a group of 'enemy' objects. A
 * catch or an empty 'enemy' count starts the TimerWin countdown to winCanvas; otherwise, the
 * target's health falling to minHp or the player's health reaching zero calls failCanvas.
 * LateUpdate restores both healths after Update has checked them.
 */
using UnityEngine;

public class LevelController6 : MonoBehaviour
{
    [SerializeField]
    private int MaxCountEnemy;
    private Pogonya pogonya;
    private UiController Uicontroller;
    private EnemyPogonya EnemyPogonya;
    public float minHp;
    private Enemy3D Enemy;
    private Player3D Player;
    public float TimerWin = 5f;
    void Start()
    {
        Player = FindObjectOfType<Player3D>();
        pogonya = FindObjectOfType<Pogonya>();
        Uicontroller = FindObjectOfType<UiController>();
        EnemyPogonya = FindObjectOfType<EnemyPogonya>();
        Enemy = FindObjectOfType<Enemy3D>();
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        Uicontroller.HPBar = true;
    }
    void Update()
    {
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        // ToFriend is forced off every frame, not only at Start, so any change to it during play
        // is overridden.
        Enemy.ToFriend = false;
        if (pogonya.check || MaxCountEnemy == 0)
        {
            TimerWin -= Time.deltaTime;
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
            }
        }
        else if (EnemyPogonya.m_Health <= minHp || Player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
        // The HP bar and panel are hidden only when the enemies are cleared, not on a catch.
        if (MaxCountEnemy == 0)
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
        if (EnemyPogonya.m_Health <= minHp)
        {
            EnemyPogonya.m_Health = EnemyPogonya.StartingHealth;
        }
    }
}
