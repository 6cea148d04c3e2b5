/*
 * Declares an empty MonoBehaviour: attaching it adds no behaviour.
 */
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joy : MonoBehaviour
    {
	}
}
