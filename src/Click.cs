using UnityEngine;

public class Click : MonoBehaviour
{
	public float Timer = 1;
	public AudioClip click;
	private AudioSource Audio;
	
	void Start()
	{

		// Needs an AudioSource on the same GameObject.
		Audio = GetComponent<AudioSource>();
	}
	
	void Update()
	{
		// Once Timer drops below zero, Boom runs once and the component stops.
		Timer -= Time.deltaTime;
		if (Timer < 0)
		{
			Boom ();
			enabled = false;
		}
	}

	void Boom()
	{

		Audio.PlayOneShot (click);  
	}
}
