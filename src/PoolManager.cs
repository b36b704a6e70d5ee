/*
 * Keeps a global registry of pools by name. GetInstance forwards to the named pool's Instantiate,
 * and only logs a warning when no pool of that name exists.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PoolManager
{
	public static Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

	public static void AddPool(string name, Pool pool)
	{
		// Dictionary.Add throws on a duplicate name, so the Pool constructor removes any existing
		// pool first.
		pools.Add(name, pool);
	}

	public static void RemovePool(string name)
	{
		pools[name].DeletePool();
		pools.Remove(name);
	}

	public static bool PoolExists(string name)
	{
		return pools.ContainsKey(name);
	}

	public static void GetInstance(string name)
	{
		GetInstance(name, Vector3.zero, Quaternion.identity);
	}

	public static void GetInstance(string name, Vector3 position)
	{
		GetInstance(name, position, Quaternion.identity);
	}

	public static void GetInstance(string name, Vector3 position, Quaternion rotation)
	{
		if (!PoolExists(name))
		{
			Debug.LogWarning("Please make sure a Pool is specified.");
			return;
		}

		pools[name].Instantiate(position, rotation);
	}
}
