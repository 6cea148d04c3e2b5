/*
 * Runs a chase level's rules: a catch or the player's death calls failCanvas, and the target's
 * health reaching zero hides its HP bar and panel and calls winCanvas after TimerWin seconds.
 * LateUpdate clears the catch flag and refills the player's health after Update has read both, so
 * each one triggers the fail for a single frame.
 */
using UnityEngine;

public class LevelController8 : MonoBehaviour
{
    [SerializeField]
    private Pogonya pogonya;
    private UiController Uicontroller;
    private EnemyPogonya EnemyPogonya;
    private Player3D Player;
    public float TimerWin = 5f;
    void Start()
    {
        Player = FindObjectOfType<Player3D>();
        pogonya = FindObjectOfType<Pogonya>();
        Uicontroller = FindObjectOfType<UiController>();
        EnemyPogonya = FindObjectOfType<EnemyPogonya>();
        Uicontroller.HPBar = true;
    }
    void Update()
    {
        if (pogonya.check || Player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
        if (EnemyPogonya.m_Health <= 0)
        {
            Uicontroller.HpBarEnemy.SetActive(false);
            Uicontroller.Panel.SetActive(false);
            TimerWin -= Time.deltaTime;
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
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
