/*
 * Wins once Player.saveSpots has been true for TimerWin seconds, shows the fail canvas at zero
 * health, and refills health in LateUpdate.
 */
using UnityEngine;

public class LevelController10 : MonoBehaviour {
	private Enemy3D Enemy;
	private Player3D Player;
	private UiController Uicontroller;
    [SerializeField]
	public float TimerWin = 5f;
	
	void Start () {
		Enemy = FindObjectOfType<Enemy3D>();
		Player = FindObjectOfType<Player3D>();
		Uicontroller = FindObjectOfType<UiController>();
		// Overrides the Enemy3D speed for this level.
		Enemy.speed = 15;
	}
	
	void Update () {
		if(Player.saveSpots){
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
