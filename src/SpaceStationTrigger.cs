using UnityEngine;

public class SpaceStationTrigger : MonoBehaviour {
	private bool triggered = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Player" && !triggered) {
			// Flagged and destroyed after reporting, so each sensor reports to the station at most
			// once.
			triggered = true;
			GameObject.Find("Space Station").GetComponent<SpaceStationContrller>().OnTrigger(gameObject);
			Destroy(gameObject);
		}
	}
}
