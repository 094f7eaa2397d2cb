/*
 * Gives a renderer's material a custom render queue and an optional color, then shares that one
 * material with the additional renderers.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour 
{
	public Renderer[] additionalRenderers;
	public bool changeColor;

	public int renderQueue = 3500;
	public Color color = Color.white;

	private Material material;
	private int currRenderQueue;
	private Color currColor;

	void Start()
	{
		Renderer renderer = GetComponent<Renderer>();
		if(renderer != null)
		{
			// Falls back to the first additional renderer's material when this object has no
			// Renderer.
			material	= renderer.material;
		}
		else if(additionalRenderers.Length > 0)
		{
			material	= additionalRenderers[0].material;
		}
		
		if(material)
		{
			material.renderQueue = renderQueue;
		}

		if(changeColor)
		{
			MaterialColor = color;
		}
		
		foreach (var ren in additionalRenderers)
		{
			ren.material = material;
		}

		currRenderQueue = renderQueue;
	}

	public void SetColor(Color newColor)
	{
		MaterialColor = newColor;
	}

	public Color MaterialColor
	{
		get { return color; }
		set
		{
			// Before Start finds a material, the color is only stored and changeColor is set, so
			// Start applies it.
			color = currColor = value;
			if(material)
			{
				material.color = color;
			}
			else
			{
				changeColor = true;
			}
		}
	}
}
