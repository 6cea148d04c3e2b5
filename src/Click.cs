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
		// Once Timer drops below zero, Boom runs on each following frame.
		Timer -= Time.deltaTime;
		if (Timer < 0)
			Boom ();
	}

	void Boom()
	{

		Audio.PlayOneShot (click);  
	}
}
