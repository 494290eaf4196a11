/*
 * Drifts a cloud horizontally at speed×0.01 units per frame, wrapping between -limitX and limitX,
 * optionally snapped to ninths of a unit.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
	public bool pixelSnap = false;
	private float realPosX;

	public float speed = 1;
	public float limitX = 10;

	// Use this for initialization
	void Start () {
		// The random x lives only in realPosX; the transform keeps its position until the first
		// Update.
		Vector2 pos = transform.position;
		realPosX = Random.Range(-limitX, limitX);
		transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 pos = transform.position;
		realPosX += speed * 0.01f;

		if (realPosX > limitX) {
			realPosX = -limitX;
		}

		if (realPosX < -limitX) {
			realPosX = limitX;
		}

		pos.x = realPosX;

		if (pixelSnap) {
			pos.x = Mathf.Round(pos.x * 9 + 0.6f) / 9;
		}
		transform.position = pos;
	}
}
