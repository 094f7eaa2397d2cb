/*
 * Component holding a debug toggle and a distance offset for the Inspector.
 */
using UnityEngine;

public class VectorDebugger : MonoBehaviour 
{
	public bool debugEnabled;

	MeshFilter meshFilter;
	public float distanceOffset = 0.05f;
}
