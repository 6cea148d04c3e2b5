/*
 * Moves a target point with the vertical and horizontal input axes along the object's forward and
 * right directions, then eases the object toward that point.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Keyboard Move")]
public class SgtKeyboardMove : MonoBehaviour
{
	public KeyCode Require;
	
	public float Sensitivity = 1.0f;
	
	public float Dampening = 5.0f;
	
	private Vector3 targetPosition;
	
	protected virtual void Start()
	{
		targetPosition = transform.position;
	}
	
	protected virtual void Update()
	{
		// KeyCode.None means no key has to be held for movement.
		if (Require == KeyCode.None || Input.GetKey(Require))
		{
			targetPosition += transform.forward * Input.GetAxisRaw("Vertical"  ) * Sensitivity * Time.deltaTime;
			targetPosition += transform.right   * Input.GetAxisRaw("Horizontal") * Sensitivity * Time.deltaTime;
		}
		
		var position = SgtHelper.Dampen3(transform.position, targetPosition, Dampening, Time.deltaTime, 0.1f);
		
		SgtHelper.SetPosition(transform, position);
	}
}
