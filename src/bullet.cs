/*
 * Moves forward at speed each physics step and, on hitting an object tagged EnemyPogonya or enemy,
 * damages it, spawns an impact effect removed after one second, and destroys itself.
 */
using UnityEngine;

public class bullet : MonoBehaviour 
{
	public int Damage = 10;
	Rigidbody rb;
    public float speed = 10f;
	public GameObject impactEffect;

	void Start()
	{
		rb = GetComponent<Rigidbody> ();
	}

	void FixedUpdate()
	{
		// Translate moves along the bullet's local forward axis rather than through physics
		// velocity.
		rb.transform.Translate (Vector3.forward * Time.fixedDeltaTime * speed);
	}

	void OnTriggerEnter(Collider other) {
		switch(other.gameObject.tag) {
		case ("EnemyPogonya"):
			GameObject instantiatedClone = Instantiate (impactEffect, transform.position, Quaternion.identity);
			other.GetComponent<EnemyPogonya>().TakeDamage (Damage);
			Destroy (instantiatedClone,1);
			Destroy (this.gameObject);
			break;
		case ("enemy"):
			GameObject instantiatedClone1 = Instantiate (impactEffect, transform.position, Quaternion.identity);
			other.GetComponent<Enemy3D>().TakeDamage (Damage);
			Destroy (instantiatedClone1,1);
			Destroy (this.gameObject);
			break;

		}
	}

}
