/*
 * Advances Angle each frame and places the object on an ellipse around Center in the local XZ
 * plane.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Simple Orbit")]
[ExecuteInEditMode]
public class SgtSimpleOrbit : MonoBehaviour
{
	[Range(0.0f, 1.0f)]
	public float Oblateness;
	
	public Vector3 Center;
	
	public float Angle;
	
	public float Radius = 1.0f;
	
	public float DegreesPerSecond = 10.0f;
	
	protected virtual void Update()
	{
		Angle += DegreesPerSecond * Time.deltaTime;
		
		var xR = Radius;
		// Oblateness squashes the z radius, e.g. Radius 2 with Oblateness 0.25 gives 1.5.
		var zR = Radius * (1.0f - Oblateness);
		var p  = Center;
		
		p.x += Mathf.Sin(Angle * Mathf.Deg2Rad) * xR;
		p.z += Mathf.Cos(Angle * Mathf.Deg2Rad) * zR;
		
		SgtHelper.SetLocalPosition(transform, p);
	}
}
