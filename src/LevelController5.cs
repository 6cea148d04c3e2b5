/*
 * Checks a kill-all level each frame: once no 'enemy'-tagged objects remain, it counts down
 * TimerWin and then calls winCanvas, and on any frame the player's health is at or below zero it
 * calls failCanvas. LateUpdate then refills the player's health, so the fail check fires in that
 * frame only.
 */
using UnityEngine;

public class LevelController5 : MonoBehaviour
{
    [SerializeField]
    public int MaxCountEnemy;
    public int CountEnemy;
    private GameObject currentEnemy;
    private Player3D Player;
    private UiController Uicontroller;
    private Enemy3D Enemy;
    private float winTimer;
    public float TimerWin = 5f;
    void Start()
    {
        Player = FindObjectOfType<Player3D>();
        Uicontroller = FindObjectOfType<UiController>();
        Enemy = FindObjectOfType<Enemy3D>();
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
    }
    void Update()
    {
        MaxCountEnemy = GameObject.FindGameObjectsWithTag("enemy").Length;
        if (MaxCountEnemy == 0)
        {
            TimerWin -= Time.deltaTime;
            if (TimerWin <= 0)
            {
                Uicontroller.winCanvas();
            }
        }
        if (Player.m_Health <= 0)
        {
            Uicontroller.failCanvas();
        }
    }
    private void LateUpdate()
    {
        if (Player.m_Health <= 0)
        {
            Player.m_Health = Player.MaxHealth;
        }
    }
}
