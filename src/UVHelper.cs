/*
 * Rewrites a mesh's UVs as original UV times tiling plus offset, except at listed vertex indices,
 * which keep their original UVs.
 */
using UnityEngine;

public class UVHelper : MonoBehaviour
{
	public int[] excludes;
	public Vector2 tiling = new Vector2(1f,1f);
	public Vector2 offset = Vector2.zero;

	private MeshFilter meshFilter;
	private Vector2 currTiling = new Vector2(1f,1f);
	private Vector2 currOffset = Vector2.zero;
	private Vector2[] originalUVs;

	void Awake()
	{
		MoveUVs();
	}

	public void Refresh()
	{
		MoveUVs();
	}

	private void MoveUVs()
	{
		currTiling = tiling;
		currOffset = offset;

		if(meshFilter == null)
		{
			meshFilter = GetComponent<MeshFilter>();
		}

		// The original UVs are cached on first use, so each Refresh starts from them and changes
		// do not compound.
		if(originalUVs == null)
		{
			originalUVs = meshFilter.mesh.uv;
		}

		int vertexCount = meshFilter.mesh.vertexCount;

		int excludeCount = 0;
		Vector2[] uv = new Vector2[vertexCount];
		for(int i = 0; i < vertexCount; i++)
		{
			Vector2 vector = new Vector2();
			// Excludes must be in ascending order, because only the next unmatched entry is
			// compared with the vertex index.
			if(excludes.Length > 0 && i == excludes[excludeCount])
			{
				excludeCount ++;
				if(excludeCount >= excludes.Length)
				{
					excludeCount = excludes.Length - 1;
				}
				vector.x = originalUVs[i].x;
				vector.y = originalUVs[i].y;
			}
			else
			{
				// E.g. tiling (2, 1) and offset (0.5, 0) turn (0.3, 0.4) into (1.1, 0.4).
				vector.x = originalUVs[i].x * currTiling.x + currOffset.x;
				vector.y = originalUVs[i].y * currTiling.y + currOffset.y;
			}
			uv[i] = vector;
		}

		meshFilter.mesh.uv = uv;
	}
}
