/*
 * Runs the tutorial level. Each frame it counts "enemy"-tagged objects, wins after TimerWin
 * seconds with none left and the player alive, shows the fail canvas at zero health, and hides
 * each training hint once the player does the matching action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController1 : MonoBehaviour
{
    [SerializeField]
	public int MaxCountEnemy;
	public int CountEnemy;
	public float TimerWin = 5f;
	public GameObject SpeedTraining;
	public GameObject ShootTraining;
	public GameObject UltraSpeedTraining;
	public GameObject GPTraining;
	public GameObject TrainingPanel;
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
	   // Despite its name, this holds the current count of enemies still present and is refreshed
	   // every frame.
	   MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
	   Enemy = FindObjectOfType<Enemy3D>();
		TrainingPanel.SetActive(true);
    }

    private void Update()
    {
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
		// Hints are hidden for good and never reshown.
		if(Player.shooting){
			ShootTraining.SetActive(false);
		}
		if(Player.isBurn){
			SpeedTraining.SetActive(false);
		}
		if(Player.UltraSpeed){
			UltraSpeedTraining.SetActive(false);
		}
		if(Player.vertAxis > 0){
			GPTraining.SetActive(false);
		}
	} 
	
	void LateUpdate()
	{ 
		// LateUpdate runs after every Update, so the fail check above sees zero health before it
		// is refilled here.
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
	}
		
}
