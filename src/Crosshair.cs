/*
 * Draws a four-piece crosshair that spreads apart while the Player3D moves, burns or shoots, and
 * closes while it is idle. It also widens or narrows the player's distanceScatter. Update changes
 * tempRange each frame, and OnGUI uses it to push the up, down, left and right textures away from
 * the screen centre.
 */
using UnityEngine;

[System.Serializable]
public class Crosshair: MonoBehaviour
{
	Player3D player;
	UiController uicontroller;
	

	public  float maxSize = 100f;
	public float OffSetAimX;
	public float OffSetAimY;
	public float changeSpeed = 0.1f;
	
	public Texture2D tx_up;
	public Texture2D tx_left;
	public Texture2D tx_right;
	public Texture2D tx_down;
	public Texture2D tx;
	
	public int minsize = 50;
	public float tempRange;
	
	
	
	
	void Start ()
	{
		uicontroller = FindObjectOfType<UiController>();
		player = FindObjectOfType<Player3D> ();
		
	}
	
	void Update ()
	{
		// While the player is active, tempRange grows 0.7 per frame at the default changeSpeed
		// until it reaches maxSize, and scatter grows 0.3 per frame until it reaches 2.
		if ( player.horAxis != 0 || player.vertAxis != 0 || player.isBurn || player.shooting )
		{
	if (player.distanceScatter < 2)
		{player.distanceScatter += 0.3f;}
			if (tempRange < maxSize)
			{tempRange += changeSpeed * 7; }
			
		}
		else {
			// When idle, a player slower than 2 closes the crosshair by 0.2 per frame. A player
			// faster than 3 that is not burning closes it by 0.1, with a floor of 10.
			if (tempRange >0 && player.m_Speed < 2)
				tempRange -= changeSpeed * 2;
			else if ( player.m_Speed > 3  && !player.isBurn && tempRange > 0)
			{ tempRange -= changeSpeed;
				if (tempRange < 10)
				{tempRange = 10 ;}
			}

			if (player.distanceScatter > 0.5)
				{player.distanceScatter -= 0.1f;}
			
		}
	}
	
	public void OnGUI ()
	{
		// Skipped while time is paused or heavily slowed.
		if (Time.timeScale > 0.2f){
		// For example, with a screen height of 1080, minsize 50 and tempRange 20, the top piece is
		// drawn at y = (1080-50-20)/2 = 505.
		GUI.DrawTexture (new Rect((Screen.width - minsize)/2 - OffSetAimX, ( Screen.height - minsize - tempRange)/2 - OffSetAimY , minsize , minsize ),tx_up);
		GUI.DrawTexture (new Rect((Screen.width - minsize)/2 - OffSetAimX, ( Screen.height - minsize + tempRange)/2 - OffSetAimY , minsize , minsize ),tx_down);
		GUI.DrawTexture (new Rect((Screen.width - minsize + tempRange)/2 - OffSetAimX, ( Screen.height - minsize)/2 - OffSetAimY , minsize , minsize ),tx_right);
		GUI.DrawTexture (new Rect((Screen.width - minsize - tempRange)/2 - OffSetAimX, ( Screen.height - minsize)/2 - OffSetAimY , minsize , minsize ),tx_left);
		}
	}
	
	
	
}
