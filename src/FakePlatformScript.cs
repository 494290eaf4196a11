/*
 * Makes a platform non-solid by disabling its 2D colliders and fades its sprite out as the player
 * approaches.
 */
using UnityEngine;

public class FakePlatformScript : MonoBehaviour {
	public float distShow = 5;
	public float distHide = 3;
	public GameObject view;

	// Use this for initialization
	void Start () {
		if (view == null) {
			view = gameObject;
		}

		var cols = GetComponents<Collider2D> ();
		foreach (Collider2D col in cols) {
			col.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		var player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null) {
			var dist = Vector3.Distance(gameObject.transform.position, player.transform.position);
			var color = view.GetComponent<SpriteRenderer> ().color;
			var newColor = new Color (color.r, color.g, color.b, color.a);
			if (dist > distShow) {
				newColor.a = 1.0f;
			} else if (dist < distHide) {
				newColor.a = 0;
			} else {
				// Between the two distances alpha is linear; with defaults 3 and 5, a player 4
				// units away gives 0.5.
				newColor.a = (dist - distHide) / (distShow - distHide);
			}
			view.GetComponent<SpriteRenderer> ().color = newColor;
		}
	}
}
