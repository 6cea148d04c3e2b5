/*
 * Wins TimerWin seconds after no "enemy"-tagged objects remain while the player is alive, and
 * shows the fail canvas at zero health. LateUpdate then refills health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController14 : MonoBehaviour
{
    [SerializeField]
	public int MaxCountEnemy;
	public int CountEnemy;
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
    }

    private void Update()
    {
		// This is the live enemy count, refreshed every frame.
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		if(Player.m_Health > 0 && MaxCountEnemy == 0)
		{	
			// The countdown only advances while the win condition holds, and it is never reset.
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
		// This runs after every Update, so the fail check has already seen zero health.
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
	}		
}
