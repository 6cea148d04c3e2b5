/*
 * Draws a Spawn Bomb button that clones the prefab under this object at a random local position
 * within five units on X and Z and links it to the spacetime.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Spacetime Bombs")]
public class SgtSpacetimeBombs : MonoBehaviour
{
	public GameObject BombPrefab;
	
	public SgtSpacetime Spacetime;

	protected virtual void OnGUI()
	{
		var b = new Rect(105, 5, 100, 30);
		
		if (GUI.Button(b, "Spawn Bomb"))
		{
			if (BombPrefab != null && Spacetime != null)
			{
				var clone  = SgtHelper.CloneGameObject(BombPrefab, transform, false);
				var bomb   = clone.GetComponent<SgtSpacetimeBomb>();
				var center = new Vector3(Random.Range(-5.0f, 5.0f), 0.0f, Random.Range(-5.0f, 5.0f));
				
				bomb.Spacetime         = Spacetime;
				bomb.transform.localPosition = center;
			}
		}
	}
}
