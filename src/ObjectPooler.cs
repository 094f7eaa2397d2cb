/*
 * Pre-creates inactive copies of configured prefabs and hands out idle ones by string key. Awake
 * builds a key-to-index map and an instance list for each entry. GetPooledObject returns the first
 * inactive instance that is not flagged as used, and grows the list when allowed. Returned objects
 * stay inactive, so the caller must activate them or they will be handed out again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
	public static ObjectPooler instance; 
	public PooledObject[] objects;

	private Dictionary<string, int> identifiers;

	void Awake()
	{
		// The first pooler to wake becomes the static instance, but every pooler still builds its
		// own pools.
		if(instance == null)
		{
			instance = this;
		}
		SetupObjects();
	}

	private void SetupObjects()
	{
		identifiers = new Dictionary<string, int>();
		for (int i = 0; i < objects.Length; i++) 
		{
			var pooledObject = objects[i];
			// Add throws on a duplicate identifier, so each key must be unique.
			identifiers.Add(pooledObject.identifier, i);
			pooledObject.pooledObjects = new List<GameObject>();

			for (int j = 0; j < pooledObject.pooledAmount; j++) 
			{
				GameObject newObject = Instantiate(pooledObject.pooledObject);
				newObject.name += "_" + j;
				newObject.SetActive(false);
				pooledObject.pooledObjects.Add(newObject);
			}
		}
	}

	public GameObject GetPooledObject(string key)
	{
		PooledObject pooledObject = null;
		int index;
		if (identifiers.TryGetValue(key, out index))
		{
			pooledObject = objects[index];
		}
		if (pooledObject == null)
		{
			Debug.Log("ObjectPooler :: GetPooledObject :: Key : " + key + " was not found");
			return null;
		}

		int count = pooledObject.pooledObjects.Count;
		for (int i = 0; i < count; i++) 
		{
			bool isObjectUsed = false;
			// With this flag set, every instance must carry an ObjectPoolerHelper, whose used flag
			// keeps an inactive object reserved.
			if (pooledObject.haveObjectPoolerHelper)
			{
				isObjectUsed = pooledObject.pooledObjects[i].GetComponent<ObjectPoolerHelper>().used;
			}
			
			if (!pooledObject.pooledObjects[i].activeSelf && !isObjectUsed)
			{
				return pooledObject.pooledObjects[i];
			}
		}

		// Grown instances get no index suffix on their name, and pooledAmount is raised to the new
		// count.
		if (pooledObject.willGrow)
		{
			GameObject newObject = Instantiate(pooledObject.pooledObject);
			newObject.SetActive(false);
			pooledObject.pooledObjects.Add(newObject);
			pooledObject.pooledAmount = pooledObject.pooledObjects.Count;
			return newObject;
		}
		return null;
	}

	#region Child classes

	[Serializable]
	public class PooledObject
	{
		public string identifier;
		public GameObject pooledObject;
		[NonSerialized]
		public List<GameObject> pooledObjects;
		public int pooledAmount = 20;
		public bool willGrow = true;
		public bool haveObjectPoolerHelper;
	}

	#endregion
}
