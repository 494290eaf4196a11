/*
 * Once the player-tagged object reaches this object's height, sets the level controller's scroller
 * target speed, only once and only if an object named "Mode 4" exists.
 */
using UnityEngine;

public class ScrollerSpeedSwitcherScript : MonoBehaviour {
	private bool triggered = false;
	public float newSpeedValue = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!triggered) {
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null) {
				if (player.transform.position.y >= transform.position.y) {
					Exec();
				}
			}
		}
	}
	
	void Exec() {
		triggered = true;
		GameObject scroller = GameObject.Find("Mode 4");
		if (scroller != null) {
			LevelController.GetInstance().scrollerTargetSpeed = newSpeedValue;
		}
	}
}
