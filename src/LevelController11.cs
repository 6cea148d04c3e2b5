/*
 * Like the tutorial's win rule, it wins after TimerWin seconds with no "enemy" objects and the
 * player alive. It fails when the player dies or EnemyPogonya falls to MinHp, and LateUpdate then
 * restores both healths.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController11 : MonoBehaviour
{
    [SerializeField]
	public int MaxCountEnemy;
	public int CountEnemy;
	public int MinHp = 50;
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
	   // Turns on the enemy health bar display in UiController.
	   Uicontroller.HPBar = true;
    }

    private void Update()
    {
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		if(Player.m_Health > 0 && MaxCountEnemy == 0)
		{	
			// With every enemy gone, the enemy bar and panel are hidden while the win timer runs.
			Uicontroller.HpBarEnemy.SetActive(false);
			Uicontroller.Panel.SetActive(false);
			TimerWin -= Time.deltaTime;
			if (TimerWin <= 0f)
			{Uicontroller.winCanvas();}
		}
		// For example, with MinHp 50, EnemyPogonya at 50 health already fails the level.
		if(Player.m_Health <= 0 || Enemypogonya.m_Health <= MinHp)
			{
				Uicontroller.failCanvas();
			}
	} 
	
	void LateUpdate()
	{ 
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
		if(Enemypogonya.m_Health <= MinHp){
			Enemypogonya.m_Health = Enemypogonya.StartingHealth;
			}
	}
		
}
