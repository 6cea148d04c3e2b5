// Stands in for Space Graphics Toolkit's SgtHelper: easing, placing, destroying and cloning objects.
using System;
using UnityEngine;

public static class SgtHelper
{
	/// <summary>Eases current toward target, never past it, moving at least minStep per second.</summary>
	public static Vector3 Dampen3(Vector3 current, Vector3 target, float dampening, float elapsed, float minStep)
	{
		var gap = target - current;
		float distance = gap.magnitude;
		float step = Math.Max(distance * (1f - (float)Math.Exp(-dampening * elapsed)), minStep * elapsed);
		return step >= distance ? target : current + gap / distance * step;
	}

	public static void SetPosition(Transform transform, Vector3 position)
	{
		if (transform.position != position) transform.position = position;
	}

	public static void SetLocalPosition(Transform transform, Vector3 position)
	{
		if (transform.localPosition != position) transform.localPosition = position;
	}

	public static void Destroy(UnityEngine.Object target, bool allowUndo) => UnityEngine.Object.Destroy(target);

	/// <summary>An instance under parent; keepWorldPosition keeps the source's world pose instead of its local one.</summary>
	public static GameObject CloneGameObject(GameObject source, Transform parent, bool keepWorldPosition)
	{
		var clone = UnityEngine.Object.Instantiate(source, parent);
		if (keepWorldPosition)
		{
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
		}
		return clone;
	}
}
