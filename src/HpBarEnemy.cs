/*
 * Each frame shows the first Enemy3D found as a current-over-starting health bar and a number.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBarEnemy : MonoBehaviour
{
private Enemy3D Enemy;
private int EnemyHp;
private int EnemypogonyaHp;
private GameObject player;
public Image Healthbar;
public Text hptext;
	
	void Start ()
	{
		Enemy = FindObjectOfType<Enemy3D>();
	}
	
	void Update ()
	{
		// For example, 25 out of 100 health fills 0.25.
		Healthbar.fillAmount = (float)Enemy.m_Health / (float)Enemy.StartingHealth;
		hptext.text = Enemy.m_Health.ToString();
	}
}
