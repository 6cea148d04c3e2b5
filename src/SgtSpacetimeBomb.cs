/*
 * Keeps a spacetime well registered while the bomb lives, feeding it a Radius that shrinks each
 * frame until the object destroys itself at zero.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Spacetime Bomb")]
public class SgtSpacetimeBomb : MonoBehaviour
{
	public SgtSpacetime Spacetime;
	
	public SgtSpacetimeWell Well;
	
	public float Radius;
	
	public float ShrinkSpeed;
	
	protected virtual void Update()
	{
		if (Well != null)
		{
			Well.Radius = Radius;
		}
		
		Radius -= ShrinkSpeed * Time.deltaTime;
		
		if (Radius <= 0.0f)
		{
			SgtHelper.Destroy(gameObject, true);
		}
	}
	
	protected virtual void Start()
	{
		// The Contains check keeps a well from being added twice.
		if (Well != null && Spacetime != null && Spacetime.Wells.Contains(Well) == false)
		{
			Spacetime.Wells.Add(Well);
		}
	}
	
	protected virtual void OnDestroy()
	{
		if (Well != null && Spacetime != null)
		{
			Spacetime.Wells.Remove(Well);
		}
	}
}
