using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of prefabs for reuse, by the prefab's name, so shots, hazards and
/// explosions are not made anew each time. The pool's object belongs to the level and is made the
/// first time instance is asked for.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	private static ObjectPool current;
	private Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

	public static ObjectPool instance
	{
		get
		{
			if (current == null)
				current = new GameObject("ObjectPool").AddComponent<ObjectPool>();
			return current;
		}
	}

	/// <summary>
	/// Returns an inactive instance of prefab placed at position and rotation: a pooled one if any,
	/// else a new copy named as the prefab, since scripts compare names. onlyPooled callers (the
	/// boundary, the ship and its explosion) get a new copy too when none is pooled, never null.
	/// </summary>
	public GameObject GetObjectForType(GameObject prefab, Vector3 position, Quaternion rotation, bool onlyPooled)
	{
		GameObject obj = null;
		List<GameObject> pooled;
		if (pooledObjects.TryGetValue(prefab.name, out pooled))
		{
			pooled.RemoveAll(o => o == null);
			if (pooled.Count > 0)
			{
				obj = pooled[pooled.Count - 1];
				pooled.RemoveAt(pooled.Count - 1);
			}
		}
		if (obj == null)
		{
			obj = Instantiate(prefab, position, rotation) as GameObject;
			obj.name = prefab.name;
			obj.SetActive(false);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		return obj;
	}

	/// <summary>
	/// Deactivates obj and keeps it for reuse.
	/// </summary>
	public void PoolObject(GameObject obj)
	{
		obj.SetActive(false);
		List<GameObject> pooled;
		if (!pooledObjects.TryGetValue(obj.name, out pooled))
			pooledObjects[obj.name] = pooled = new List<GameObject>();
		if (!pooled.Contains(obj))
			pooled.Add(obj);
	}
}
