// The game's ObjectPoolService: keeps instances of prefabs (the target indicators) for reuse; a recycled one is only switched off.
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolService : MonoBehaviour {

	public static ObjectPoolService Instance { get; private set; }

	// the instances made of each prefab, keyed by the prefab's instance id
	Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// A switched-off instance of the prefab, or a new one made under this object (the HUD the
	/// indicators are drawn in); active as asked.
	/// </summary>
	public GameObject GetNext(GameObject p_prefab, bool p_activate) {
		List<GameObject> list;
		if (!pools.TryGetValue(p_prefab.GetInstanceID(), out list)) {
			list = new List<GameObject>();
			pools[p_prefab.GetInstanceID()] = list;
		}
		GameObject obj = null;
		for (int i = 0; i < list.Count; i++) {
			if (list[i] != null && !list[i].activeSelf) {
				obj = list[i];
				break;
			}
		}
		if (obj == null) {
			obj = Instantiate(p_prefab, transform);
			list.Add(obj);
		}
		obj.SetActive(p_activate);
		return obj;
	}

	public void Recycle(GameObject p_obj) {
		p_obj.SetActive(false);
	}
}
