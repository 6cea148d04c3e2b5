using UnityEngine;

/// <summary>
/// Astronaut pickup that is destroyed on any collision.
/// </summary>
public class Austronaut : MonoBehaviour {

	private Vector3 rotation;
	private Transform player;
	private bool spinning;

    public int Money;

	private Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent <Rigidbody> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		// All three axes get the same random value, so the spin turns about the diagonal axis at
		// -20 to 19 degrees per second, because the integer Range excludes its upper bound.
		rotation.x = rotation.z = rotation.y = Random.Range(-20,20);
		spinning = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {

		// Rotation runs only while spinning is true, which Start sets once the spin is prepared.
		if (spinning) 
			transform.Rotate (rotation * Time.fixedDeltaTime);
	}
	void OnCollisionEnter ()
	{
		Destroy (this.gameObject);
	}

	void OnTriggerEnter (Collider other)
    {
        if (other.tag == "savespot" && SaveLevelController.SaveController.GoShip)
        {
        }
    }
}
