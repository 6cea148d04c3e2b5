/*
 * Drives a chasing enemy that moves along its own forward axis each physics step while turning
 * toward the Ed transform, and takes damage until it blows up. Its speed is read each step from
 * the Pogonya found in Start, and is 2 lower within 5 units of Ed. Health starts at StartingHealth
 * and falls from player laser hits and from collisions. At zero or below, the enemy spawns
 * explosion and destroys itself.
 */
using UnityEngine;

public class EnemyPogonya : MonoBehaviour
{

	public int StartingHealth = 100;
	/// <summary>
	/// Overwritten with StartingHealth in Start, so the inspector value here has no effect.
	/// </summary>
	public int m_Health = 100;
	private Player3D player;
	public int StartingSpeed;
	public Transform Ed;
	private Rigidbody rb;
	public GameObject explosion;
	public GameObject explosion1;
	private GameObject uiController;


	public Pogonya pogonya;

	// Use this for initialization
	void Start()
	{

		rb = GetComponent<Rigidbody>();
		player = FindObjectOfType<Player3D>();

		uiController = GameObject.FindGameObjectWithTag("UICONTROL");
		pogonya = FindObjectOfType<Pogonya>();

		m_Health = StartingHealth;
	}
		void FixedUpdate()
	{

		// For example, a Pogonya speed of 10 gives 8 near Ed and 10 elsewhere.
		if (Vector3.Distance(rb.transform.position, Ed.transform.position) < 5)
		{
			StartingSpeed = pogonya.StartingSpeed - 2;
		}
		else
		{
			StartingSpeed = pogonya.StartingSpeed;
		}

		// Position is set directly on the transform rather than through rigidbody forces.
		transform.position += transform.forward * Time.fixedDeltaTime * StartingSpeed;
		// The turn toward Ed is capped at 77 degrees per second of simulated time.
		rb.transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Ed.transform.position - rb.transform.position), Time.fixedDeltaTime * 77);



	}
	public void TakeDamage(int _damage)
	{
		m_Health -= _damage;
		if (m_Health <= 0)
		{
			Die();
		}
	}

	private void Die()
	{

		Instantiate(explosion, transform.position, Quaternion.identity);

		Destroy(gameObject);
	}
	/// <summary>
	/// Touching the player costs both sides 15 health and starts a camera shake through TimerCam
	/// and Hand. Touching an asteroid costs 10 health and destroys the asteroid.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			player.TimerCam = 2;
			player.Hand = true;
			Instantiate(explosion1, transform.position, Quaternion.identity);
			TakeDamage(15);
			other.gameObject.GetComponent<Player3D>().TakeDamage(15);
		}

		if (other.gameObject.tag == "asteroid")
		{
			Instantiate(explosion1, transform.position, Quaternion.identity);
			TakeDamage(10);
			Destroy(other.gameObject);
		}
	}
}
