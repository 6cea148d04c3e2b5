// Stands in for the Standard Assets' CrossPlatformInputManager: the axis the on-screen stick or keys give.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) => Input.GetAxis(name);
	}
}
