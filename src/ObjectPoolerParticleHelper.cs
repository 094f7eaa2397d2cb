/*
 * Each time the object is enabled, waits for the particle system's duration, or for the duration
 * field when it is not -1. It then deactivates the object for reuse or destroys it.
 */
using System.Collections;
using UnityEngine;

public class ObjectPoolerParticleHelper : MonoBehaviour 
{
	public bool shouldDestroy;
	public ParticleSystem particle;
	public float duration = -1f;

	void OnEnable()
	{
		if(particle == null)
		{
			particle = GetComponent<ParticleSystem>();
		}

		if(particle != null)
		{
			StartCoroutine(DisableObject(duration != -1 ? duration : particle.duration));
		}
	}

	IEnumerator DisableObject(float duration)
	{
		yield return new WaitForSeconds(duration);
		
		if(!shouldDestroy)
		{
			gameObject.SetActive(false);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
