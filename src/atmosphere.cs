/*
 * Pulls every rigidbody in its trigger toward its center with force Gravity, default 100. It shows
 * the player's burn effect while inside and hides it on exit.
 */
using UnityEngine;

public class atmosphere : MonoBehaviour {

	public float Gravity = 100f;

	void OnTriggerStay(Collider other) {

		Vector3 offset = transform.position - other.transform.position;
		other.GetComponent<Rigidbody>().AddForce(offset.normalized * Gravity);
		if (other.tag == "Player")
		{
			other.GetComponent<Player3D>().SetActiveBurnInAtmosphere(true);
		}
	}

    void OnTriggerExit(Collider other)
    {
		if (other.tag == "Player")
		{
			other.GetComponent<Player3D>().SetActiveBurnInAtmosphere(false);
		}
	}
}
