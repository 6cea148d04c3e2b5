/*
 * Plays the BuRn clip once through this object's AudioSource each time Ultra is called.
 */
using UnityEngine;

public class SoundBurn : MonoBehaviour {
	public AudioClip BuRn;
	private AudioSource Audio;

	// Use this for initialization
	void Start () {
		Audio = GetComponent<AudioSource> ();	
	}
	public void Ultra ()
	{
		Audio.PlayOneShot(BuRn);
	}
}
