/*
 * Preloads a fixed number of inactive copies of a prefab under one parent and reuses them in
 * round-robin order. The constructor registers the pool with PoolManager under the prefab's name,
 * first destroying any earlier pool of that name. It can also keep the parent across scene loads.
 * Instantiate places and activates the next copy and restarts its particle systems.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool
{
	public Pool(GameObject prefab, int capacity)
		: this(prefab, capacity, false)
	{
	}

	public Pool(GameObject prefab, int capacity, bool persistent)
	{
		// Remove this pool if it already exists.
		if (PoolManager.PoolExists(prefab.name))
		{
			PoolManager.RemovePool(prefab.name);
		}

		PoolManager.AddPool(prefab.name, this);

		m_poolObject = new GameObject("ObjectPool( " + prefab.name + " )");

		for (int i = 0; i < capacity; i++)
		{
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			obj.transform.parent = m_poolObject.transform;
			obj.SetActive(false);
			objects.Add(obj);
		}

		if (persistent)
		{
			GameObject.DontDestroyOnLoad(m_poolObject);
		}
	}

	public void DeletePool()
	{
		GameObject.Destroy(m_poolObject);
	}

	public void Instantiate(Vector3 position)
	{
		Instantiate(position, Quaternion.identity);
	}

	public void Instantiate(Vector3 position, Quaternion rotation)
	{
		objects[m_index].transform.position = position;
		objects[m_index].transform.rotation = rotation;
		objects[m_index].SetActive(true);

		// Handle particle systems.
		ParticleSystem[] particleEffects = objects[m_index].GetComponentsInChildren<ParticleSystem>();
		if (particleEffects.Length > 0)
		{
			for (int p = 0; p < particleEffects.Length; p++)
			{
				particleEffects[p].Stop();
				particleEffects[p].Play();
			}
		}

		// With capacity 3 the index runs 0, 1, 2, 0, so the fourth request reuses the first copy
		// even if it is still active. With no copies, indexing the empty list throws.
		m_index = (m_index + 1) % objects.Count;
	}

	public List<GameObject> objects = new List<GameObject>();

	private int m_index = 0;
	private GameObject m_poolObject;
}
