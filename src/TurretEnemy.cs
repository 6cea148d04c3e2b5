/*
 * Works like the friendly turret but for the other side. It locks onto colliders tagged Player or
 * Friend inside its trigger and fires pairs of BulletEnemy projectiles on a timer. Update sets
 * Shooting from turrettarget, which is public here and so can also be set from outside.
 */
using UnityEngine;

public class TurretEnemy : MonoBehaviour {
	
	[SerializeField]
	private GameObject turret_base;
	
	[SerializeField]
	private GameObject turret_guns;

    public GameObject turrettarget;

	public float m_TimerBetweenShoot = 0.4F;

	// radius of cross in meters 
	public float distanceScatter;
	public Transform ShootSpawnTurret1;
	public Transform ShootSpawnTurret2;
	public GameObject bullet;
	private float TimerBetweenShoot;
	public float Speed;
	private float onTheScatter = 100; 
	public bool Shooting = false;
	private SaveLevelController SavelevelController;
	public int Damage;

	void Start () 
	{
		
		SavelevelController = FindObjectOfType<SaveLevelController>();
	}
	
	// Update is called once per frame
	void Update () {
	   
		// A destroyed target reads as null, so fire stops. With no target, the guns ease back to
		// their rest rotation at three times deltaTime and the base copies their yaw.
		if (turrettarget == null)
			Shooting = false;
			else Shooting = true;

		if (Shooting) {
			TimerBetweenShoot -= Time.deltaTime;
			if ((TimerBetweenShoot < 0)) 
			{
				// One spread pair is used for both barrels. With distanceScatter 0 the angle is 0
				// and shots follow the spawn points exactly.
				float angle = Mathf.Atan2 (distanceScatter, onTheScatter) * Mathf.Rad2Deg;
				Quaternion rZ = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawnTurret1.forward);
				Quaternion rY = Quaternion.AngleAxis (Random.Range (-angle, angle), ShootSpawnTurret1.up);

			GameObject bullet1 = Instantiate (this.bullet, ShootSpawnTurret1.position, ShootSpawnTurret1.transform.rotation * rZ * rY);
            GameObject bullet2 = Instantiate(this.bullet, ShootSpawnTurret2.position, ShootSpawnTurret2.transform.rotation * rZ * rY);

			bullet1.GetComponent<BulletEnemy>().speed = 15 + Speed;
			bullet2.GetComponent<BulletEnemy>().speed = 15 + Speed;

			bullet1.GetComponent<BulletEnemy>().Damage = Damage;
			bullet2.GetComponent<BulletEnemy>().Damage = Damage;
			Destroy(bullet2,2);
			Destroy(bullet1,2);
			// Reset only after a volley, so volleys are m_TimerBetweenShoot apart, which is 0.4 by
			// default.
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
        if (other.tag == "Player" || other.tag == "Friend")
		{
            // The first qualifying collider stays the target until an exit, while aiming still
            // follows whichever collider reports.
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
		// Any Player or Friend that leaves drops the target.
		if (other.tag == "Player" || other.tag == "Friend")
		{
			Shooting = false;
            turrettarget = null;

		}
	}
	
}
