/*
 * Moves target along the straight line from start to end at constant speed, jumping back to start
 * after reaching end, and optionally rotates it; it freezes while paused. Start sets the cycle's
 * phase to where the target already sits.
 */
using UnityEngine;

public class FlyObjectScript : MonoBehaviour {
	public GameObject start;
	public GameObject end;
	public GameObject target;

	private float currentTime;
	private float totalTime;
	private float totalDistance;

	public float speed = 1;
	public float rotationSpeed = 1;

	public bool rotate = true;

	private float progress {
		get {			
			return currentTime / totalTime;
		}
	}
	private float unprogress {
		get {			
			return 1 - progress;
		}
	}

	// Use this for initialization
	void Start () {
		totalDistance = Vector2.Distance (start.transform.position, end.transform.position);
		totalTime = totalDistance / speed;

		var startDistance = Vector2.Distance (start.transform.position, target.transform.position);
		var endDistance = Vector2.Distance (end.transform.position, target.transform.position);
		// The target's distance ratio picks the starting phase; 2 units from start and 6 from end
		// gives 0.25 of the cycle.
		var ratio = startDistance / (startDistance + endDistance);

		currentTime = totalTime * ratio;
	}

	// Update is called once per frame
	void Update () {
		if (!Game.paused) {
			currentTime += Time.deltaTime;
			// A loop rather than one subtraction handles frames longer than a whole cycle.
			while (currentTime > totalTime) {
				currentTime -= totalTime;
			}

			var additionalVector = new Vector3();
			additionalVector.x = (start.transform.position.x * (unprogress) + end.transform.position.x * progress);
			additionalVector.y = (start.transform.position.y * (unprogress) + end.transform.position.y * progress);
			additionalVector.z = (start.transform.position.z * (unprogress) + end.transform.position.z * progress);
			target.transform.position = additionalVector;

			if (rotate) {
				var angle = 0f;
				// A rotationSpeed of 0 means face along the path; otherwise the target turns
				// rotationSpeed full circles per trip.
				if (rotationSpeed == 0) {
					var cameraVector = new Vector2 ();
					cameraVector.x = start.transform.position.x - end.transform.position.x;
					cameraVector.y = start.transform.position.y - end.transform.position.y;
					angle = -Mathf.Atan2 (cameraVector.x, cameraVector.y) / Mathf.PI * 180f - 90;
				} else {
					angle = progress * rotationSpeed * 360f;
				}

				target.transform.localEulerAngles = new Vector3 (0, 0, angle);
			}
		}
	}
}
