/*
 * Lets a chain link break the chain on the first player contact: it disables its own joint,
 * attaches the destroy effect and sets the shared flag, after which any link that collides turns
 * its collider off.
 */
using UnityEngine;

public class LinkController : MonoBehaviour {
	public ChainController chainController;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		if (!chainController.destroyed && col.gameObject.tag == "Player") {
			var joint = gameObject.GetComponent<DistanceJoint2D>();
			if (joint != null) {
				joint.enabled = false;
			}

			var go = Instantiate (chainController.destroyEffect);
			go.transform.SetParent (gameObject.transform);
			go.transform.localPosition = new Vector3 ();

			chainController.destroyed = true;
		}
		if (chainController.destroyed) {
			GetComponent<Collider2D>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
