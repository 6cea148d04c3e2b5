/*
 * Each frame shows the first EnemyPogonya found as a bar of current over starting health, plus the
 * raw number.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpBar : MonoBehaviour
{
	private EnemyPogonya Enemypogonya;
	private int EnemyHp;
	private int EnemypogonyaHp;
	private GameObject player;
	public Image Healthbar;
	public Text hptext;
	
	void Start ()
	{
		Enemypogonya = FindObjectOfType<EnemyPogonya>();
	}
	
	void Update ()
	{
		// For example, 40 out of 80 gives a fill of 0.5.
		Healthbar.fillAmount = (float)Enemypogonya.m_Health / (float)Enemypogonya.StartingHealth;
		hptext.text = Enemypogonya.m_Health.ToString();
	}
}
