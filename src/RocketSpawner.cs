/*
 * Loads a rocket prefab by id from Resources, records the id on the level controller and can place
 * the rocket at a given transform; a scene spawner does this once and then disables itself.
 */
using UnityEngine;

public class RocketSpawner : MonoBehaviour {
	public string rocketId = "1";
	
	// Use this for initialization
	void Start () {
		CreateInstance(rocketId, transform);
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameObject CreateInstance(string rocketId) {
		return CreateInstance(rocketId, null);
	}
	
	public static GameObject CreateInstance(string rocketId, Transform transform) {
		// An empty id falls back to "1", loading "rockets/Rocket1".
		if (rocketId == string.Empty) {
			rocketId = "1";
		}
		LevelController.GetInstance().rockerId = rocketId;
		Object prefab = Resources.Load("rockets/Rocket" + rocketId);
		if (prefab != null) {
			GameObject instance = Object.Instantiate(prefab) as GameObject;
			if (transform != null) {
				// Using the spawner's parent keeps the rocket active after the spawner disables
				// itself.
				instance.transform.SetParent(transform.parent);
				instance.transform.position = transform.position;
				instance.transform.rotation = transform.rotation;
			}
			return instance;
		} else {
			Debug.LogWarning("Rocket not exists!");
		}
		return null;
	}
}
