// Stands in for the Standard Assets' HandHeldCam: its three sway settings (the sway is the camera rig's drawing).
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class HandHeldCam : MonoBehaviour
	{
		public float m_SwaySpeed = 0.5f;
		public float m_BaseSwayAmount = 0.5f;
		public float m_TrackingSwayAmount = 0.5f;
	}
}
