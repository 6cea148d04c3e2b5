/*
 * Aims a twin-gun turret at objects tagged EnemyPogonya or enemy that stay inside its trigger, and
 * fires paired bullets at them. The trigger callbacks pick the target and turn the guns. Update
 * sets Shooting from whether a target is held, fires on a timer, and returns the guns to rest when
 * there is no target.
 */
using UnityEngine;

public class Turret : MonoBehaviour {
	
	[SerializeField]
	private GameObject turret_base;
	
	[SerializeField]
	private GameObject turret_guns;
	
	private GameObject turrettarget;
	
	public float m_TimerBetweenShoot = 0.4F;
	
	// radius of cross in meters 
	public float distanceScatter;
	public Transform ShootSpawnTurret1;
	public Transform ShootSpawnTurret2;
	public GameObject bullet;
	/// <summary>
	/// Starts at 0, so the first shot leaves on the first frame that has a target.
	/// </summary>
	private float TimerBetweenShoot;
	public float Speed;
	private float onTheScatter = 100; 
	

	public bool Shooting = false;
	private SaveLevelController SavelevelController;
	public GameObject Shipmodel;
	public Animator anim;
	public int Damage;
    public Transform Enemy;

	void Start () 
	{

		SavelevelController = FindObjectOfType<SaveLevelController>();
		anim = GetComponent<Animator>();
	    }
	
	// Update is called once per frame
	void Update () {
        
	    // A destroyed target compares equal to null, so losing it stops fire without any exit
	    // event.
	    if (turrettarget == null)
			Shooting = false;
			else Shooting = true;

		if (Shooting) {
			TimerBetweenShoot -= Time.deltaTime;
			if ((TimerBetweenShoot < 0)) 
			{
				// Both barrels share one random spread. A distanceScatter of 10 gives a half-angle
				// of atan2(10, 100), about 5.7 degrees. The bullets fly at 15 plus Speed and are
				// destroyed after two seconds.
				float angle = Mathf.Atan2 (distanceScatter, onTheScatter) * Mathf.Rad2Deg;
				Quaternion rZ = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawnTurret1.forward);
				Quaternion rY = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawnTurret1.up);

			GameObject bullet1 = Instantiate (this.bullet, ShootSpawnTurret1.position, ShootSpawnTurret1.transform.rotation * rZ * rY);
			GameObject bullet2 = Instantiate (this.bullet, ShootSpawnTurret2.position, ShootSpawnTurret2.transform.rotation * rZ * rY);

			bullet1.GetComponent<bullet>().speed = 15 + Speed;
			bullet2.GetComponent<bullet>().speed = 15 + Speed;

			bullet1.GetComponent<bullet>().Damage = Damage;
			bullet2.GetComponent<bullet>().Damage = Damage;
			Destroy(bullet2,2);
			Destroy(bullet1,2);
			TimerBetweenShoot = m_TimerBetweenShoot;
			}

		} else 
		{
			turret_guns.transform.localRotation = Quaternion.Slerp (turret_guns.transform.localRotation, Quaternion.Euler (0, 0, 0), Time.deltaTime * 3);
			turret_base.transform.localEulerAngles = new Vector3 (turret_base.transform.localEulerAngles.x, turret_guns.transform.localEulerAngles.y, turret_base.transform.localEulerAngles.z);
		}
	}
	
	void OnTriggerStay (Collider other)
	{
        if (other.tag == "EnemyPogonya" || other.tag == "enemy")
		{
			// Only the first tagged collider becomes the target, but the guns turn toward
			// whichever tagged collider reports in this frame.
			if (turrettarget == null)
				turrettarget = other.gameObject;
				Shooting = true;
				Vector3 Direction = other.transform.position - this.transform.position;
				Quaternion LookAtRotation = Quaternion.LookRotation (Direction, this.transform.up);
				turret_guns.transform.rotation = Quaternion.Slerp (turret_guns.transform.rotation, LookAtRotation, 20 * Time.deltaTime);
				turret_base.transform.localEulerAngles = new Vector3 (turret_base.transform.localEulerAngles.x, turret_guns.transform.localEulerAngles.y, turret_base.transform.localEulerAngles.z);
		}
	}

	void OnTriggerExit (Collider other)
	{
       // Any tagged collider that leaves clears the target, even one that was not the target.
       if (other.tag == "EnemyPogonya" || other.tag == "enemy")
		{
			Shooting = false;
			turrettarget = null;
			
		}
	}
	
}
