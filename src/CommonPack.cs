using UnityEngine;

public class CommonPack : MonoBehaviour {
	public GameObject gamePrefab;

	// Use this for initialization
	void Start () {
		// The Game prefab is created only while Game.inited is false, so each scene can carry this
		// component.
		if (!Game.inited) {
			Instantiate (gamePrefab);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
