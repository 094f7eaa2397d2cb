using UnityEngine;
using DG.Tweening;

/// <summary>
/// The character on the result screen jumps once for each star got.
/// </summary>
public class CubeCharResultScreenAnim : MonoBehaviour
{
	public Transform model;

	private Sequence jumps;

	public void SetStars(int stars)
	{
		if (jumps != null)
		{
			jumps.Kill();
		}
		jumps = DOTween.Sequence();
		for (int i = 0; i < stars; i++)
		{
			jumps.Append(model.DOLocalMove(new Vector3(0f, 40f, 0f), 0.2f));
			jumps.Append(model.DOLocalMove(Vector3.zero, 0.2f));
		}
		jumps.SetUpdate(true);
		if (stars > 0)
		{
			Debug.Log("Result: " + stars + " stars");
		}
	}
}
