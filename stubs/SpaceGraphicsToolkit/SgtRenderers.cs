// Stands in for Space Graphics Toolkit's renderers SgtWrappedStarfield, SgtSpacetime and SgtSpacetimeWell: their settings only.
using System.Collections.Generic;
using UnityEngine;

public class SgtWrappedStarfield : MonoBehaviour
{
	public bool StretchToObservers;
	public float StretchScale = 1f;
}

public class SgtSpacetime : MonoBehaviour
{
	public List<SgtSpacetimeWell> Wells = new List<SgtSpacetimeWell>();
}

public class SgtSpacetimeWell : MonoBehaviour
{
	public float Radius = 1f;
}
