/*
 * An empty component that runs in edit mode and holds no state.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SgtHideWireframe : MonoBehaviour
{
}
