/*
 * Moves an object through the chekpoints array in order. Each physics step it eases its facing
 * toward the current checkpoint and steps toward it at StartingSpeed, which EnemyPogonya also
 * reads. Entering a trigger tagged checkpoint advances the index and sets medvedko. Past the last
 * checkpoint, the index resets and check stops all movement.
 */
using UnityEngine;

public class Pogonya : MonoBehaviour {

	public bool medvedko;
	public int StartingSpeed;
	public Transform[] chekpoints;
	public int checkpointindex;
	private Rigidbody rb;
	public float TimerPogonyaContinue = 5;
	public UiController UiController;
	public bool check;



	// Use this for initialization
	void Start () {

		UiController = FindObjectOfType<UiController>();

		checkpointindex = 0;
		rb = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate() {
		if (!check)
		{
			if (checkpointindex < chekpoints.Length)
			{
				rb.transform.rotation = Quaternion.Slerp(rb.transform.rotation, Quaternion.LookRotation(chekpoints[checkpointindex].position - rb.transform.position), Time.fixedDeltaTime * 2);
				// MoveTowards never overshoots the checkpoint. Because the index only advances on
				// trigger entry, a checkpoint with no trigger collider stops the object there.
				rb.transform.position = Vector3.MoveTowards(rb.transform.position, chekpoints[checkpointindex].position, StartingSpeed * Time.fixedDeltaTime);
			}
			else
			{
				checkpointindex = 0;
				check = true;
			}
			
		}
	}
		private void OnTriggerEnter(Collider other)
		{
		if (other.tag == ("checkpoint"))
		{
			checkpointindex++;
		}

		if (other.tag == "checkpoint")
		{
			medvedko = true;	
		}

	}
	}
