using UnityEngine;

public class SputnikAnimator : MonoBehaviour {
	private float step;
	public float speed = 1f;
	public float amplitude = 5f;
	private float startRotation;
	
	// Use this for initialization
	void Start () {
		// Seeding the phase from position keeps neighbouring satellites from swaying in step
		// around their starting angle.
		step = transform.position.x + transform.position.y;
		startRotation = transform.eulerAngles.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (!Game.paused) {
			step += Time.deltaTime*speed;
			transform.eulerAngles = new Vector3(0, 0, 
				startRotation + Mathf.Sin(step)*amplitude);
		}
	}
}
