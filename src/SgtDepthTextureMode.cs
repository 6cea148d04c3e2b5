/*
 * Each frame, also in the editor, copies the chosen DepthMode onto the Camera on this object,
 * looking the camera up only once.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("Space Graphics Toolkit/SGT Depth Texture Mode")]
[ExecuteInEditMode]
public class SgtDepthTextureMode : MonoBehaviour
{
	public DepthTextureMode DepthMode;
	
	private Camera camera;

	protected virtual void Update()
	{
		if (camera == null)
		{
			camera = GetComponent<Camera>();
		}
		
		camera.depthTextureMode = DepthMode;
	}
}
