/*
 * Translates the object each frame by Speed per second in its local space.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Move")]
public class SgtMove : MonoBehaviour
{
	public Vector3 Speed = Vector3.forward;
	
	protected virtual void Update()
	{
		transform.Translate(Speed * Time.deltaTime);
	}
}
