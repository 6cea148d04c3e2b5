using UnityEngine;

/// <summary>
/// Only the first texture is checked in Start, and arrows must hold at least one entry.
/// </summary>
[AddComponentMenu("Radar Arrows/Legacy Radar Arrows")]
public class LegacyRadarArrows : MonoBehaviour
{
	public Texture[] arrows;
	public string[] tagsToFind;
	
	/* Determines the size of the arrows in pixels. */
	public float size = 30;
	
	/* Determines the direction that the arrows point when hovering over an object on screen. */
	public bool hoverOnScreen = true;
	
	/* How high above a given target the hover point should go. */
	public float distanceAbove = 1;
	
	/* Angle of the clear area around origin where objects are ignored.. */
	public float blindSpot = 0.5f;
	
	/* The angle, in screen space, of the hovering arrows.
	 * 270 for pointing down, 90 for pointing up, etc.
	 * Arrow on edges of the screens mimic this value where possible. */
	public float hoverAngle = 270;
	
	/* When true, arrows/indicators try to be as close to the hover point as they can.
	 * this means that the edge of the screen will change as you move up and down.
	 * When false, the indicators will appear directly under the objects when they
	 * are on the screen.*/
	public bool projectFromHoverPoint = true;
	
	private float xCenter;
	private float yCenter;
	
	private float halfSize;
	
	private float screenSlope;
	
	private bool errorless;
	
	private Camera cam;
	
	void Start()
	{
		cam = gameObject.GetComponent<Camera>();
		if (cam != null)
		{
			if(arrows[0] != null )
			{
				errorless = true;
			}
			else
			{
				Debug.Log("Please attach an arrow texture to the RadarArrow script.");
				errorless = false;
			}
		}
		else
		{
			Debug.Log("RadarArrows must be attached to a camera.");
			errorless = false;
		}
	}

	void OnGUI()
	{
		// OnGUI runs several times per frame for layout and input; drawing only on Repaint avoids
		// repeated draws, and Graphics.DrawTexture belongs to that event.
		if(Event.current.type.Equals(EventType.Repaint) && errorless)
		{
			//Employing a few algebraic transformations, these values can be used
			//to draw arrows along the walls when their position is outside the screen.
			xCenter = cam.pixelWidth / 2;
			yCenter = cam.pixelHeight / 2;
			float width = cam.pixelWidth;
			float height = cam.pixelHeight;
			// Height over width, e.g. 1080/1920 = 0.5625; ProjectToEdge compares against it to
			// choose the top/bottom edges over the sides.
			screenSlope = height / width;
			halfSize = size / 2;
			
			//Loops for each sort of arrow.
			for(int k = 0; k < arrows.Length; k++)
			{
				//For every arrow of type 'k'
				GameObject[] currentArrows;
				// Tags pair with textures by index, so tagsToFind needs at least as many entries
				// as arrows.
				currentArrows = GameObject.FindGameObjectsWithTag(tagsToFind[k]);
				foreach(GameObject arr in currentArrows)
				{
					//Angle to "hover" at relative to the camera's rotation.
					//0 degrees extends to the camera's right.
					//Increasing ccw
					float hoverAngleCW = (hoverAngle - 180);
					float angleAmount = hoverAngleCW * Mathf.Deg2Rad;
					Vector3 v = cam.transform.right * Mathf.Cos(angleAmount) + cam.transform.up * Mathf.Sin(angleAmount);
					
					Vector3 p = arr.transform.position;
					
					Vector3 q = cam.WorldToViewportPoint(p + v * distanceAbove);
					Vector3 r = cam.WorldToViewportPoint(p);
					if(projectFromHoverPoint || (r.z > 0 && r.x >= 0 && r.x <= 1 && r.y >= 0 && r.y <= 1))
					{
						r = q;
					}
				
					//If the object is behind the camera, flip the view around the middle so arrows point opposite to what they should
					if(r.z < 0)
					{
						r.x *= -1;
						r.y *= -1;
					}
				
					//If point is behind camera, or on camera but outside the blind spot...
					if(r.z > 0 ||
						(r.z < 0 &&
						((r.x > 0.5 + blindSpot/2 || r.x < 0.5 - blindSpot /2) &&
						(r.y < 0.5 - blindSpot / 2 || r.y > 0.5 + blindSpot / 2))))
					{
					
						//Viewport point converted to screen point
						float x = r.x * cam.pixelWidth;
						// Viewport y grows upward while GUI y grows downward, hence the flip.
						float y = cam.pixelHeight - r.y * cam.pixelHeight;
					
						//If the target is off-screen, draw an arrow that rotates as it travels around the edge
						if((projectFromHoverPoint || r != q) && (r.z < 0 || y < 0 || y > cam.pixelHeight || x < 0 || x > cam.pixelWidth))
						{
							float tAngle = CalculateAngle(cam.pixelWidth/2, cam.pixelHeight/2, x, y);
							Vector2 scrPoint = ProjectToEdge(x, y);
							// Undoing the rotation after drawing keeps it from carrying into later
							// draws.
							GUIUtility.RotateAroundPivot(tAngle, scrPoint);
							Graphics.DrawTexture(new Rect(scrPoint.x - halfSize, scrPoint.y - halfSize, size, size), arrows[k]);
							GUIUtility.RotateAroundPivot(-tAngle, scrPoint);
						}
						//Otherwise, draw the indicator above it
						else if(hoverOnScreen)
						{
							float yGap = Mathf.Sin(angleAmount) * size;
							float xGap = Mathf.Cos(angleAmount) * size;
							GUIUtility.RotateAroundPivot(-hoverAngleCW + 180, new Vector2(x + xGap, y - yGap));
							Graphics.DrawTexture(new Rect(x + xGap, y - yGap - halfSize, size, size), arrows[k]);
							GUIUtility.RotateAroundPivot(hoverAngleCW - 180, new Vector2(x + xGap, y - yGap));
						}
					}
				}
			
			}
		}
	}
	
	
	private float CalculateAngle( float x1, float y1, float x2, float y2)
	{
		float x = x2 - x1;
		float y = y2 - y1;
		// If x is zero, y/x is infinite and Atan gives ±90 degrees; if x and y are both zero, the
		// result is NaN.
		float rawangle = Mathf.Atan(y/x);
		float temp = rawangle*180/3.14159f;
		if(x < 0)
			temp += 180;
		return temp;
	}
	
	
	//Project to edges
	private Vector2 ProjectToEdge(float x2, float y2)
	{
		float projX = x2 - cam.pixelWidth/2;
		float projY = y2 - cam.pixelHeight/2;
		float slope = projY / projX;
		Vector2 temp = new Vector2(0, 0);
		float tempFactor;
		if(slope > screenSlope || slope < -screenSlope)
		{
			// Scales the offset so the arrow's centre stops halfSize short of the edge. Height
			// 1080, size 30, projY 1000: factor 0.525, y lands at 1065.
			tempFactor = (yCenter - halfSize) / projY;
			if(projY < 0)
			{
				temp.y = halfSize;
				tempFactor *= -1;
			}
			else
			{
				temp.y = cam.pixelHeight - halfSize;
			}
			temp.x = xCenter + projX * tempFactor; 
		}
		else
		{
			tempFactor = (xCenter - halfSize) / projX;
			if(projX < 0)
			{
				temp.x = halfSize;
				tempFactor *= -1;
			}
			else
			{
				temp.x = cam.pixelWidth - halfSize;
			}
			temp.y = yCenter + projY * tempFactor;
		}
		return temp;
	}
}
