using UnityEngine;

public class DecorAlarm : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns one degree per frame, so speed follows frame rate: 60 degrees per second at 60
		// fps.
		transform.Rotate (new Vector3 (0, 0, 1));	
	}
}
