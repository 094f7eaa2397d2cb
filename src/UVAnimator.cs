/*
 * Sets tiling and offset on one material's main and normal textures, then scrolls them at a
 * constant rate.
 */
using UnityEngine;

public class UVAnimator : MonoBehaviour
{
	public Vector2 colorTiling = new Vector2(1f,1f);
	public Vector2 colorOffset = Vector2.zero;
	
	public Vector2 normalTiling = new Vector2(1f,1f);
	public Vector2 normalOffset = Vector2.zero;

	public int materialIndex;
	public bool log;

	private Material mat;

	void Start()
	{
		mat = GetComponent<Renderer>().materials[materialIndex];
		mat.SetTextureOffset("_MainTex", colorOffset);
		mat.SetTextureScale("_MainTex", colorTiling);
		
		mat.SetTextureOffset("_BumpMap", normalOffset);
		mat.SetTextureScale("_BumpMap", normalTiling);
	}

	void Update ()
	{
		// After Start, the offset fields act as speeds in UV units per second; e.g. colorOffset
		// (0.1, 0) gives an offset of 0.5 after five seconds, and a zero offset leaves the texture
		// still.
		if(colorOffset.x != 0 || colorOffset.y != 0)
		{
			Vector2 newColorOffset = new Vector2(Time.time * colorOffset.x, Time.time * colorOffset.y);
			mat.SetTextureOffset("_MainTex", newColorOffset);
		}

		if(normalOffset.x != 0 || normalOffset.y != 0)
		{
			Vector2 newNormalOffset = new Vector2(Time.time * normalOffset.x, Time.time * normalOffset.y);
			mat.SetTextureOffset("_BumpMap", newNormalOffset);
			if(log)
			{
				Debug.Log(mat.name + "newNormalOffset " + newNormalOffset.x + " Normal Offset : " + mat.GetTextureOffset("_BumpMap").x + " normal map enabled : " + mat.IsKeywordEnabled("_NORMALMAP"));
			}
			// Refreshes environment lighting on every frame that the normal map moves.
			DynamicGI.UpdateEnvironment();
		}
	}
}
