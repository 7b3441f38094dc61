using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the objects it made from each prefab, and hands an inactive one out again before it makes
/// another.
/// </summary>
[System.Serializable]
public class ObjectPoolManager {
	Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public GameObject PoolGet (GameObject prefab) {
		List<GameObject> made;
		if (!pools.TryGetValue(prefab, out made)) {
			made = new List<GameObject>();
			pools[prefab] = made;
		}

		foreach (GameObject obj in made) {
			if (obj && !obj.activeSelf) {
				obj.SetActive(true);
				return obj;
			}
		}

		GameObject newObj = (GameObject)Object.Instantiate(prefab);
		made.Add(newObj);
		return newObj;
	}
}
