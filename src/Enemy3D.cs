/*
 * Drives an enemy ship that chases and fires at either the player or the Friend object, and
 * targets the player whenever ToFriend is true. FixedUpdate measures the distance to the current
 * target into m_distance, turns toward it, runs the fire timer and handles close-range evasion.
 * Update then reads that m_distance to move the ship forward at a speed tied to the target's own
 * speed. Shoot casts a scattered ray and damages a Player3D or an EnemyPogonya. TakeDamage calls
 * Die once, when health first reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy3D : MonoBehaviour
{

	// variables
	public bool DestroyEnemy;
	public int StartingSpeed = 15;
	public int StartingHealth = 100;
	public int StartingDamage = 3;
	private Player3D player;
    public GameObject Friend;
	public float StartingTimerbetweenShoot;
	/// <summary>
	/// Set when a random evasion direction has been chosen. It is cleared only once the ship is
	/// back beyond firing range, so each close approach uses a single direction.
	/// </summary>
	private bool evaded = false;
	public int m_Health;
	private int m_Damage;
	private float m_TimerbetweenShoot;
	private float m_distance;
	public bool destroymedvedko = false;
	private Rigidbody rb;
	public bool ToFriend = true; 
	public float speed = 5;
	public Transform ShootSpawn;
	/// <summary>
	/// Fixed distance that distanceScatter is measured against in Shoot to turn it into a spread
	/// angle.
	/// </summary>
	private float onTheScatter = 100.0F;
	public GameObject explosion;
	public GameObject explosion1;
	public GameObject impactEffect;
	public GameObject muzzleEffect;
	private RaycastHit hit;
	private GameObject uiController;
	private Vector3 newPos;
	public float distanceScatter;
    public int Money;
	// Use this for initialization
	void Start ()
	{
		
		rb = GetComponent <Rigidbody> ();
        player = FindObjectOfType<Player3D>();
		uiController = GameObject.FindGameObjectWithTag ("UICONTROL");
		m_Health = StartingHealth;
		m_Damage = StartingDamage;
		m_TimerbetweenShoot = StartingTimerbetweenShoot;
	}

	// Update is called once per frame
	void Update ()
	{
        // Once the player's Trigger9 is set, or the Friend is destroyed, the ship is pushed back
        // onto the player every frame, so ToFriend can no longer stay false.
        if (player.Trigger9 || Friend == null)
            ToFriend = true;
		if (ToFriend) 
		{
			// m_distance is the value FixedUpdate last wrote, so it is 0 before the first physics
			// step and the ship does not move. The bands are exclusive: at exactly 60, or at 19
			// and below, no forward step is made. Between 19 and 60 the player's speed is weighted
			// by 0.7 instead of 0.5.
			if (m_distance > 60 && m_distance < 15000)
				transform.position += transform.forward * Time.deltaTime * (player.m_Speed * 0.5F + speed);
			    else if (m_distance < 60 && m_distance > 19)
				transform.position += transform.forward * Time.deltaTime * (player.m_Speed * 0.7F + speed);
		}
		else 
		{
			// When following the Friend, speed comes from its EnemyPogonya StartingSpeed. For
			// example, a StartingSpeed of 20 gives 35 units per second beyond 60 and 19 units per
			// second in the near band.
			if (m_distance > 60 && m_distance < 15000)
				transform.position += transform.forward * Time.deltaTime * (Friend.GetComponent<EnemyPogonya>().StartingSpeed + 15);
			else if (m_distance < 60 && m_distance > 19)
				transform.position += transform.forward * Time.deltaTime * (Friend.GetComponent<EnemyPogonya>().StartingSpeed * 0.7F + 5);
		}
		
	}

	void FixedUpdate () 
	{
		if (Friend == null)
			ToFriend = true;
		if (ToFriend) 
		{
			m_distance = Vector3.Distance (transform.position, player.transform.position);
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (player.transform.position - transform.position), Time.fixedDeltaTime * 30.0F);
			
			// Within 30 units the shot timer runs down. When it expires it resets, and it fires
			// only if a straight 100-unit ray from ShootSpawn first hits a Player-tagged collider,
			// so a blocked line of sight uses up the interval without a shot.
			if (m_distance <= 30.0F)
			{
				m_TimerbetweenShoot -= Time.fixedDeltaTime;
				if ((m_TimerbetweenShoot <= 0))
				{
					m_TimerbetweenShoot = StartingTimerbetweenShoot;
					if (Physics.Raycast(ShootSpawn.position, transform.TransformDirection( Vector3.forward), out hit, 100.0F))
					{
						if (hit.collider.tag == "Player")
							Shoot ();
					}
				}

				rb.AddRelativeForce (Vector3.forward * Time.fixedDeltaTime * 20.0F, ForceMode.Acceleration);
				
				// Under 18 units the ship rolls at 180 degrees per second and steps back at a
				// third of StartingSpeed. It is also pushed along one random 18-unit direction,
				// picked on the first such frame.
				if (m_distance < 18.0F) 
				{
					transform.Rotate (Vector3.forward * Time.fixedDeltaTime * 180.0F);
					transform.position -= transform.forward * Time.deltaTime * StartingSpeed / 3.0F;
					if (!evaded) 
					{
						newPos = Random.onUnitSphere * 18.0F;
						evaded = true;
					}
					rb.AddRelativeForce (newPos * Time.fixedDeltaTime * 0.35F, ForceMode.Impulse);
				}


			} else if (m_distance > 22.0F) 
			{
				// This is reached only beyond 30 units. Clearing the evasion flag and zeroing both
				// velocities here stops any drift left over from the close-range forces.
				evaded = false;
				rb.angularVelocity = Vector3.zero;
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (player.transform.position - transform.position), Time.fixedDeltaTime * 30.0F);
				rb.velocity = Vector3.zero;
			}
		} else 
		{
			m_distance = Vector3.Distance (transform.position, Friend.transform.position);
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (Friend.transform.position - transform.position), Time.fixedDeltaTime * 30.0F);
			
			// Same pattern against the Friend, but the firing range is 23 units and the ray must
			// hit a Friend-tagged collider.
			if (m_distance <= 23F)
			{
				m_TimerbetweenShoot -= Time.fixedDeltaTime;
				if ((m_TimerbetweenShoot <= 0))
				{
					m_TimerbetweenShoot = StartingTimerbetweenShoot;
					if (Physics.Raycast(ShootSpawn.position, transform.TransformDirection( Vector3.forward), out hit, 100.0F))
					{
						if (hit.collider.tag == "Friend")
							Shoot ();
					}
				}
				
				rb.AddRelativeForce (Vector3.forward * Time.fixedDeltaTime * 20.0F, ForceMode.Acceleration);
				
				if (m_distance < 18.0F) 
				{
					transform.Rotate (Vector3.forward * Time.fixedDeltaTime * 180.0F);
					transform.position -= transform.forward * Time.deltaTime * StartingSpeed / 3.0F;
					if (!evaded) 
					{
						newPos = Random.onUnitSphere * 18.0F;
						evaded = true;
					}
					rb.AddRelativeForce (newPos * Time.fixedDeltaTime * 0.35F, ForceMode.Impulse);
				}
				
				
			} else if (m_distance > 22.0F) 
			{
				evaded = false;
				rb.angularVelocity = Vector3.zero;
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (Friend.transform.position - transform.position), Time.fixedDeltaTime * 30.0F);
				rb.velocity = Vector3.zero;
			}
	}
	}

	void Shoot ()
	{
		if (ToFriend) 
		{
			// The spread half-angle in degrees is atan2(distanceScatter, 100). With
			// distanceScatter 5 that is about 2.86, so each of the two random rotations, about the
			// muzzle's forward and up axes, lies between -2.86 and 2.86.
			float angle = Mathf.Atan2 (distanceScatter, onTheScatter) * Mathf.Rad2Deg;
			Quaternion rZ = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawn.forward);
			Quaternion rY = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawn.up);
			
			if (Physics.Raycast (ShootSpawn.position, rZ * rY * transform.TransformDirection (Vector3.forward), out hit, 100.0F)) {
				// The impact effect is spawned only when the scattered ray hits something within
				// 100 units, and it is removed after one second. The muzzle effect below is
				// spawned on every call.
				GameObject impact = Instantiate (impactEffect, hit.point, hit.transform.rotation * rZ * rY);
				if (hit.collider.tag == "Player") 
				{
					// The damage dealt is StartingDamage.
					hit.collider.GetComponent<Player3D> ().TakeDamage (StartingDamage);
				}
				Destroy (impact, 1);
			}
			GameObject muzzle = Instantiate (muzzleEffect, ShootSpawn.position, ShootSpawn.rotation);
			Destroy (muzzle, 1);
		} else 
		{
			float angle = Mathf.Atan2 (distanceScatter, onTheScatter) * Mathf.Rad2Deg;
			Quaternion rZ = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawn.forward);
			Quaternion rY = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawn.up);
			
			if (Physics.Raycast (ShootSpawn.position, rZ * rY * transform.TransformDirection (Vector3.forward), out hit, 100.0F)) {
				GameObject impact = Instantiate (impactEffect, hit.point, hit.transform.rotation * rZ * rY);
				if (hit.collider.tag == "Friend") 
				{
					hit.collider.GetComponent<EnemyPogonya> ().TakeDamage (StartingDamage);
				}
				Destroy (impact, 1);
			}
			GameObject muzzle = Instantiate (muzzleEffect, ShootSpawn.position, ShootSpawn.rotation);
			Destroy (muzzle, 1);
		}
	}

	public void TakeDamage (int _damage)
	{
		m_Health -= _damage;
		// DestroyEnemy makes Die run once, even if more hits arrive before the object is gone.
		if (m_Health <= 0 && !DestroyEnemy)
		{
            // The indicator is reached through child 3 of the first child, so this line depends on
            // that hierarchy existing before Die can run.
            Destroy(this.transform.GetChild(0).transform.GetChild(3).GetComponent<indicator>().ind);
			DestroyEnemy = true;
			Die();
		}
	}

	/// <summary>
	/// Adds this ship's Money to the saved TotalMoney before the object is destroyed. TakeDamage
	/// calls it once, on the hit that first brings health to zero.
	/// </summary>
	void Die ()
	 {

		PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + Money);
		Instantiate (explosion, transform.position, Quaternion.identity);
		player.Hand = true;
		Destroy (this.gameObject);
	}
    void OnCollisionEnter(Collision other)
    {
         // Ramming the player costs each side 15 health. If that kills this ship, Die has already
         // queued its destruction, but the player's damage line still runs in the same call.
         if (other.gameObject.tag == "Player") 
         {
                player.TimerCam = 2;
                 player.Hand = true;
                 GameObject ramExplosion = Instantiate (explosion1, transform.position, Quaternion.identity);
                 Destroy (ramExplosion, 3.0F);
                 TakeDamage(15);
                other.gameObject.GetComponent<Player3D>().TakeDamage(15);
         }
        // An asteroid hit costs this ship 10 health and removes the asteroid.
        if (other.gameObject.tag == "asteroid")
        {
            Instantiate(explosion1, transform.position, Quaternion.identity);
            TakeDamage(10);
            Destroy(other.gameObject);
        }
    }


}
