/*
 * Pulls every rigidbody in its trigger toward its center with constant force Gravity, except
 * objects tagged Satellite.
 */
using UnityEngine;

public class Planet : MonoBehaviour {

	public float Gravity = 2f;

	void OnTriggerStay(Collider other) {


		if (other.tag != "Satellite") {
			Vector3 offset = transform.position - other.transform.position;
			other.GetComponent<Rigidbody>().AddForce(offset.normalized * Gravity);
		}

	}
}
