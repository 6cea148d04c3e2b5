/*
 * Orbits the camera around lookAt at a fixed distance, with cross-platform input axes turning yaw
 * and pitch.
 */
using UnityEngine;




public class CameraRotation : MonoBehaviour
{
	public Transform lookAt;
	public Transform camTransform;
	private Camera cam;
	private float distance = 1.5f;
	private float currentX = 0.0f;
	private float currentY = 0.0f;
	private float sensivityX = 4.0f;
	private float sensivityY = 1f;

	
	void Start()
	{
		// Overwrites any inspector value.
		camTransform = transform;
		cam = Camera.main;
	
	}

	void Update()
	{
	

		currentX += UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Horizontal");
		// Neither angle is clamped.
		currentY -= UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis ("Vertical");
	}
	
	void LateUpdate()
	{
		Vector3 dir = new Vector3(0, 0, -distance);
		Quaternion rotation = Quaternion.Euler(currentY, currentX, 0);
		// With zero angles, the camera sits 1.5 units behind lookAt along world -Z.
		camTransform.position = lookAt.position + rotation * dir;
		camTransform.LookAt(lookAt.position);

		
	}
	void FixedUpdate()
	{
		
		
	}

}
