/*
 * Wins after TimerWin seconds with no "enemy" objects and the player alive. It fails when the
 * player dies or EnemyPogonya drops to minHp, and LateUpdate restores EnemyPogonya to its starting
 * health and the player to full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController13 : MonoBehaviour
{
    [SerializeField]
	public int MaxCountEnemy;
	public int CountEnemy;
	public float minHp = 30;
	public float TimerWin = 5f;
	private GameObject currentEnemy;
	private Player3D Player;
	private Enemy3D Enemy;
	private UiController Uicontroller;
	private EnemyPogonya Enemypogonya;
	private Pogonya pogonya;

    private void Start()
    {
       Player = FindObjectOfType<Player3D>();
	   Uicontroller = FindObjectOfType<UiController>();
	   Enemypogonya = FindObjectOfType<EnemyPogonya>();
	   MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
	   Enemy = FindObjectOfType<Enemy3D>();
	   pogonya = FindObjectOfType<Pogonya>();
	   // Turns on the enemy health bar in UiController.
	   Uicontroller.HPBar = true;
    }

    private void Update()
    {
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		if(Player.m_Health > 0 && MaxCountEnemy == 0)
		{	
			// Once enemies are cleared, the enemy bar and panel are hidden while the win countdown
			// runs.
			Uicontroller.HpBarEnemy.SetActive(false);
			Uicontroller.Panel.SetActive(false);
			TimerWin -= Time.deltaTime;
			if (TimerWin <= 0f)
			{Uicontroller.winCanvas();}
		}
		// For example, EnemyPogonya at 30 health with minHp 30 fails here and is then restored in
		// LateUpdate.
		if(Player.m_Health <= 0 || Enemypogonya.m_Health <= minHp)
			{
				Uicontroller.failCanvas();
			}
	} 
	
	void LateUpdate()
	{ 
		if(Enemypogonya.m_Health <= minHp){
			Enemypogonya.m_Health = Enemypogonya.StartingHealth;
			}
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
	}		
}
