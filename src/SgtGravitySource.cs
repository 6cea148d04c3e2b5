/*
 * Registers each enabled source in a shared static list that receivers read, and keeps Mass in
 * step with an attached Rigidbody when there is one.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Gravity Source")]
[ExecuteInEditMode]
public class SgtGravitySource : MonoBehaviour
{
	private new Rigidbody rigidbody;

	public float Mass = 100.0f;
	
	public static List<SgtGravitySource> AllGravitySources = new List<SgtGravitySource>();

	protected virtual void OnEnable()
	{
		AllGravitySources.Add(this);
	}
	
	protected virtual void OnDisable()
	{
		AllGravitySources.Remove(this);
	}

	protected virtual void Update()
	{
		if (rigidbody == null)
		{
			rigidbody = GetComponent<Rigidbody>();
		}
		
		// Without a Rigidbody, the Mass set in the inspector is kept.
		if (rigidbody != null)
		{
			Mass = rigidbody.mass;
		}
	}
}
