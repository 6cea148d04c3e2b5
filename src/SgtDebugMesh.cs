/*
 * Requires a MeshFilter and stores a draw scale plus colors for normals and tangents.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class SgtDebugMesh : MonoBehaviour
{
	private MeshFilter meshFilter;

	public float DrawScale = 1.0f;
	
	public Color NormalsColor = Color.red;
	
	public Color TangentsColor = Color.green;
}
