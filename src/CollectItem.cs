/*
 * Sways an optional sprite ±25 degrees around its starting z angle, and spawns the destroy effect
 * at the item's position when collected.
 */
using UnityEngine;

public class CollectItem : MonoBehaviour {
	public bool bonus = false;

	private float startAngle;

	public GameObject destroyEffect;
	public GameObject animatedSprite;

	// Use this for initialization
	void Start () {
		if (animatedSprite != null) {
			startAngle = animatedSprite.transform.localEulerAngles.z;
		}
	}

	private float step;

	// Update is called once per frame
	void Update () {
		step += Time.deltaTime;
		if (animatedSprite != null) {
			// sin(step×5) completes one full sway about every 1.26 seconds.
			animatedSprite.transform.localEulerAngles = new Vector3 (0, 0, Mathf.Sin (step * 5) * 25 + startAngle);
		}
	}

	public void OnCollect () {
		var go = Instantiate (destroyEffect);
		go.transform.position = transform.position;
	}
}
