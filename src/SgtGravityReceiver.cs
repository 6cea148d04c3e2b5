/*
 * Each physics step pulls this Rigidbody toward every enabled gravity source other than itself,
 * with strength given by both masses over the squared distance.
 */
using UnityEngine;

[AddComponentMenu("Space Graphics Toolkit/SGT Gravity Receiver")]
[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody))]
public class SgtGravityReceiver : MonoBehaviour
{
	private new Rigidbody rigidbody;

	protected virtual void FixedUpdate()
	{
		if (rigidbody == null)
		{
			rigidbody = GetComponent<Rigidbody>();
		}
		
		for (var i = SgtGravitySource.AllGravitySources.Count - 1; i >= 0; i--)
		{
			var gravitySource = SgtGravitySource.AllGravitySources[i];
			
			if (gravitySource.transform != transform)
			{
				var fx = rigidbody.mass * gravitySource.Mass;
				var dp = gravitySource.transform.position - transform.position;
				var d2 = dp.sqrMagnitude;
				
				// Skips a source at exactly the same position, which avoids dividing by a zero
				// squared distance.
				if (d2 > 0.0f)
				{
					var f = fx / d2;
					
					rigidbody.AddForce(dp.normalized * f * Time.fixedDeltaTime, ForceMode.Acceleration);
				}
			}
		}
	}
}
