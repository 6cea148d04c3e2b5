/*
 * Draws Reload, Prev and Next buttons that load scenes by build index, wrapping at either end, and
 * shows a frame rate averaged over roughly one second.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Demo GUI")]
[ExecuteInEditMode]
public class SgtDemoGui : MonoBehaviour
{	
	private float counter;
	
	private int frames;
	
	private float fps;
	
	protected virtual void Update()
	{
		counter += Time.deltaTime; frames += 1;
		
		if (counter >= 1.0f)
		{
			// Averages over the elapsed window, e.g. 58 frames in 1.02 seconds gives about 56.9,
			// shown as 57.
			fps     = frames / counter;
			counter = 0.0f;
			frames  = 0;
		}
	}
	
	protected virtual void OnGUI()
	{
		var reload = new Rect(5, 50, 100, 50);
		var prev   = new Rect(5, 105, 100, 50);
		var next   = new Rect(5, 160, 100, 50);
		
		if (GUI.Button(reload, "Reload"))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if (GUI.Button(prev, "Prev"))
		{
			var index = Application.loadedLevel - 1;
			
			// Wraps from the first scene to the last.
			if (index < 0)
			{
				index = Application.levelCount - 1;
			}
			
			Application.LoadLevel(index);
		}
		
		if (GUI.Button(next, "Next"))
		{
			var index = Application.loadedLevel + 1;
			
			if (index >= Application.levelCount)
			{
				index = 0;
			}
			
			Application.LoadLevel(index);
		}
		
		SgtTooltip.DrawText("FPS: " + fps.ToString("0"), TextAnchor.UpperLeft, 15);
	}	
}
