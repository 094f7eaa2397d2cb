/*
 * Static color helpers: red, green, blue and white with a chosen alpha, and copies of a color with
 * selected channels replaced.
 */
using UnityEngine;

public class ColorUtil : MonoBehaviour 
{
	public static Color ClearWhite = new Color(1f, 1f, 1f, 0f);

	public static Color GetRed(float alpha = 1)
	{
		return new Color(1f,0f,0f, alpha);
	}

	public static Color GetGreen(float alpha = 1)
	{
		return new Color(0f,1f,0f, alpha);
	}

	public static Color GetBlue(float alpha = 1)
	{
		return new Color(0f,0f,1f, alpha);
	}

	public static Color GetWhite(float alpha = 1)
	{
		return new Color(1f,1f,1f, alpha);
	}

	/// <summary>
	/// Each single-channel updater passes -1 for every other channel, so only its own channel can
	/// change; called without a value it returns an unchanged copy.
	/// </summary>
	public static Color UpdateRedOnColor(Color oldColor, float newRed = -1f)
	{
		return UpdateColor(oldColor, newRed);
	}

	public static Color UpdateGreenOnColor(Color oldColor, float newGreen = -1f)
	{
		return UpdateColor(oldColor, -1f, newGreen);
	}

	public static Color UpdateBlueOnColor(Color oldColor, float newBlue = -1f)
	{
		return UpdateColor(oldColor, -1f, -1f, newBlue);
	}

	public static Color UpdateAlphaOnColor(Color oldColor, float newAlpha = -1f)
	{
		return UpdateColor(oldColor, -1f, -1f, -1f, newAlpha);
	}

	/// <summary>
	/// A channel argument of exactly -1 keeps the old value; e.g. UpdateColor(Color.red, -1, 0.5f)
	/// gives (1, 0.5, 0, 1).
	/// </summary>
	public static Color UpdateColor(Color oldColor, float newRed = -1f, float newGreen = -1f, float newBlue = -1f, float newAlpha = -1f)
	{
		Color newColor = new Color();
		newColor.r = newRed != -1f ? newRed : oldColor.r;
		newColor.g = newGreen != -1f ? newGreen: oldColor.g;
		newColor.b = newBlue != -1f ? newBlue : oldColor.b;
		newColor.a = newAlpha != -1f ? newAlpha : oldColor.a;
		return newColor;
	}

}
