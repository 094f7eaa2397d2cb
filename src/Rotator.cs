/*
 * Rotates this transform every frame by speed, in degrees per second around each axis.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public Vector3 speed;

	private Transform tr;
	private GameObject go;

	void Start()
	{
		tr = transform;
		go = gameObject;
	}

	void Update ()
	{
		if(go.activeInHierarchy)
		{
			tr.Rotate(speed * Time.deltaTime);
		}
	}
}
