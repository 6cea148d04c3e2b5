/*
 * Runs a chase level: when the target's health reaches zero, it hides the target's HP bar and
 * panel and calls winCanvas after TimerWin seconds, while a catch or the player's death calls
 * failCanvas. LateUpdate clears the catch flag and refills the player's health after Update has
 * checked them, so each fail trigger lasts one frame.
 */
using UnityEngine;

public class LevelControllerPogonya : MonoBehaviour
{
    [SerializeField]
    private Player3D player;
    private Pogonya pogonya;
    private UiController Uicontroller;
    private EnemyPogonya EnemyPogonya;
    public float TimerWin = 5f;

    void Start()
    {
        pogonya = FindObjectOfType<Pogonya>();
        Uicontroller = FindObjectOfType<UiController>();
        EnemyPogonya = FindObjectOfType<EnemyPogonya>();
        player = FindObjectOfType<Player3D>();
        Uicontroller.HPBar = true;
    }
    void Update()
    {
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
        if (pogonya.check || player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
    }
    private void LateUpdate()
    {
        if (pogonya.check)
        {
            pogonya.check = false;
        }
        if (player.m_Health <= 0)
        {
            player.m_Health = player.MaxHealth;
        }
    }
}
