/*
 * Wins after TimerWin seconds with no "enemy"-tagged objects left and the player alive, and fails
 * at zero player health. LateUpdate refills health after the fail check has seen it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController12a : MonoBehaviour
{
    [SerializeField]
	public int MaxCountEnemy;
	public float TimerWin = 5f;
	private GameObject currentEnemy;
	private Player3D Player;
	private Enemy3D Enemy;
	private UiController Uicontroller;
	private EnemyPogonya Enemypogonya;

    private void Start()
    {
       Player = FindObjectOfType<Player3D>();
	   Uicontroller = FindObjectOfType<UiController>();
	   Enemypogonya = FindObjectOfType<EnemyPogonya>();
	   MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
	   Enemy = FindObjectOfType<Enemy3D>();
    }

    private void Update()
    {
		// This is the live count of enemies, refreshed every frame.
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		if(Player.m_Health > 0 && MaxCountEnemy == 0)
		{	
			// Once enemies are cleared, the enemy health bar and panel are hidden.
			Uicontroller.HpBarEnemy.SetActive(false);
			Uicontroller.Panel.SetActive(false);
			TimerWin -= Time.deltaTime;
			if (TimerWin <= 0f)
			{Uicontroller.winCanvas();}
		}
		if(Player.m_Health <= 0)
			{
				Uicontroller.failCanvas();
			}
	}
	
	void LateUpdate()
	{ 
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
	}		
}
