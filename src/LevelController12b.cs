/*
 * Fails when Pogonya raises check or the player dies, and wins TimerWin seconds after the "enemy"
 * count reaches 0. While pogonya.medvedko is set, Medvedko runs as an Enemy3D with Pogonya stopped
 * for TimerMedvedko seconds, then switches back to EnemyPogonya at speed 10. LateUpdate clears
 * check after Update has acted on it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class LevelController12b : MonoBehaviour
{
	[SerializeField] public GameObject Medvedko;
    public int MaxCountEnemy;
	public int MaxCountEnemyPogonya;
	public int CountEnemy;
	public float TimerMedvedko = 75;
	/// <summary>
	/// This is the running countdown for the current Medvedko phase, refilled from TimerMedvedko
	/// each time a phase ends.
	/// </summary>
	private float m_TimerMedvedko = 75;
	public float TimerWin = 5f;
	public bool DestroyEnemy;
	private GameObject currentEnemy;
	private Player3D Player;
	private Enemy3D Enemy;
	private UiController Uicontroller;
	private EnemyPogonya Enemypogonya;
	private Pogonya pogonya;
	public bool Die;
	public GameObject enemy;
	public Transform spawn;
	/// <summary>
	/// This guard keeps the reinforcement spawn to a single time.
	/// </summary>
	private bool reinforced;

    private void Start()
    {
		// The countdown starts from the Inspector value of TimerMedvedko.
		m_TimerMedvedko = TimerMedvedko;
		Player = FindObjectOfType<Player3D>();
		Uicontroller = FindObjectOfType<UiController>();
		Enemypogonya = FindObjectOfType<EnemyPogonya>();
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		MaxCountEnemyPogonya = GameObject.FindGameObjectsWithTag("EnemyPogonya").Length;
		Enemy = FindObjectOfType<Enemy3D>();
		pogonya = FindObjectOfType<Pogonya>();
		Uicontroller.HPBar = true;
		Die = false;
		
    }

    private void Update()
    {
		MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
		MaxCountEnemyPogonya = GameObject.FindGameObjectsWithTag("EnemyPogonya").Length;
		if(pogonya.check || Player.m_Health <= 0)
		{Uicontroller.failCanvas();}
		if(MaxCountEnemy == 0)
		{	
			// Once set, Die stays true and stops the Medvedko phase from running again.
			Die = true;
			TimerWin -= Time.deltaTime;
			if (TimerWin <= 0f)
			{Uicontroller.winCanvas();}
		}		
		if(!Die && pogonya.medvedko && MaxCountEnemy > 0)
		{
			m_TimerMedvedko -= Time.deltaTime;
			// Both components are toggled on every frame of the phase, not only when it starts.
			Medvedko.GetComponent<Enemy3D>().enabled = true;
			Medvedko.GetComponent<EnemyPogonya>().enabled = false;
			pogonya.StartingSpeed = 0;
			// For example, with TimerMedvedko at 75, the phase ends after 75 seconds, the
			// countdown is refilled to 75 and the medvedko flag is cleared.
			if(m_TimerMedvedko < 0)
			{
				Medvedko.GetComponent<Enemy3D>().enabled = false;
				Medvedko.GetComponent<EnemyPogonya>().enabled = true;
				m_TimerMedvedko = TimerMedvedko;
				pogonya.medvedko = false;
				pogonya.StartingSpeed = 10;
			}
		}
		// The first time exactly one enemy remains, 3 more are spawned, once.
		if(Medvedko && MaxCountEnemy == 1 && !reinforced)
		{
			reinforced = true;
			for ( int i = 0; i < 3; i++){
				Instantiate(enemy, spawn.position, Medvedko.transform.rotation);}
			}
	}
	
	void LateUpdate()
	{ 
		if(pogonya.check)
		{
			// Clearing check here means one raise of the flag triggers the fail canvas in only one
			// Update.
			pogonya.check = false;
		}
		if(Player.m_Health <= 0){
			Player.m_Health = Player.MaxHealth;
			}
	}		
}
