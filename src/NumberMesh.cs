using UnityEngine;

/// <summary>
/// Shows a number with one quad a digit, each offset into a texture strip of the digits 0 to 9.
/// </summary>
public class NumberMesh : MonoBehaviour
{
	public MeshRenderer[] digits;

	/// <summary>
	/// Right-aligned; unused leading digits are hidden.
	/// </summary>
	public void setNumber(int value)
	{
		string text = value.ToString().PadLeft(digits.Length);
		text = text.Substring(text.Length - digits.Length);
		for (int i = 0; i < digits.Length; i++)
		{
			digits[i].gameObject.SetActive(text[i] != ' ');
			if (text[i] != ' ')
			{
				digits[i].material.SetTextureOffset("_MainTex", new Vector2((text[i] - '0') / 10f, 0f));
			}
		}
	}

	public void SetMaterial(Material mat)
	{
		foreach (MeshRenderer digit in digits)
		{
			digit.material = mat;
		}
	}
}
