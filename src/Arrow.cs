/*
 * Pairs an arrow sprite object with the target it marks.
 */
using UnityEngine;

public class Arrow
{
	public GameObject sprite;
	public GameObject tar;
	
	public Arrow(GameObject sprite, GameObject tar)
	{
		this.sprite = sprite;
		this.tar = tar;
	}
}
