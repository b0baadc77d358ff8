// Stand-in for the road tool: a marker of the road, and the road it belongs to.
using UnityEngine;

public class MarkerScript : MonoBehaviour
{
	public RoadScript objectScript;
}

/// <summary>
/// The road: 0 for an opaque surface material, anything else for the alpha one, and the surface's
/// opacity.
/// </summary>
public class RoadScript : MonoBehaviour
{
	public int materialType;
	public float surfaceOpacity = 1f;
}
