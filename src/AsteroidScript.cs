/*
 * Spins an asteroid's three stacked sprites together and offsets the outer two along the line to
 * the object named "Sun" to fake shading; nothing moves while paused.
 */
using UnityEngine;

public class AsteroidScript : MonoBehaviour {
	public GameObject sprite1;
	public GameObject sprite2;
	public GameObject sprite3;

	private float speed;
	
	// Use this for initialization
	void Start () {
		// Magnitude 1.5 to 3 with a coin-flip sign, so about half the asteroids spin the other
		// way.
		speed = (Random.Range(1.5f, 3.0f)) * (Random.Range (0f, 1f) > 0.5f ? 1 : -1);
	}
	
	// Update is called once per frame
	void Update () {
		if (!Game.paused) {
			sprite2.transform.Rotate (new Vector3 (0, 0, speed * Time.deltaTime * 20));
			sprite3.transform.localEulerAngles = sprite2.transform.localEulerAngles;
			sprite1.transform.localEulerAngles = sprite2.transform.localEulerAngles;
			GameObject sun = GameObject.Find ("Sun");

			if (sun != null) {
				Vector2 vector = new Vector2 ();
				vector.x = sun.transform.position.x - transform.position.x;
				vector.y = sun.transform.position.y - transform.position.y;

				// Atan2(x, y) swaps the usual arguments, measuring from +y, so Sin gives x and Cos
				// gives y below.
				float angle = Mathf.Atan2 (vector.x, vector.y);
				float SHIFT_VALUE = 0.2f;
				Vector3 OFFSET = new Vector3();
				OFFSET.x = Mathf.Sin (angle) * SHIFT_VALUE;
				OFFSET.y = Mathf.Cos (angle) * SHIFT_VALUE;

				sprite1.transform.localPosition = OFFSET * -1 / 1.5f;
				sprite3.transform.localPosition = OFFSET * 1.5f;
			}
		}
	}
}
