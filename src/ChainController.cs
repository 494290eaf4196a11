/*
 * Builds a physical chain between two anchor objects: evenly spaced link sprites, each with a
 * rigidbody, box collider and a LinkController pointing back here, joined by distance joints, with
 * the two end links kinematic. The shared destroyed flag lets the links react once to the player
 * breaking the chain.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChainController : MonoBehaviour {
	public GameObject point1;
	public GameObject point2;

	public Sprite linkSprite;
	public Material material;

	//links params
	public float spriteScale = 0.5f;
	public float linkRadius = 0.5f;

	public bool destroyOnTouch = true;

	public GameObject destroyEffect;

	private List<GameObject> links;

	private bool _destroyed = false;

	// Use this for initialization
	void Start () {
		CreateLinks ();
	}

	public bool destroyed {
		set {
			_destroyed = value;
		}
		get {
			return _destroyed;
		}
	}

	void CreateLinks () {
		links = new List<GameObject> ();
		float totalDistance = Vector2.Distance (point1.transform.localPosition, point2.transform.localPosition);
		// Count is the number of segments and the loop runs to count inclusive, so there are
		// count+1 links; a distance of 2.2 with radius 0.5 gives 5 segments and 6 links at p = 0,
		// 0.2, … 1.
		float count = Mathf.Ceil (totalDistance / linkRadius);

		GameObject prevLink = null;
		for (int i = 0; i <= count; i++) {
			float p = i / count;
			GameObject link = new GameObject ();
			link.name = "Link " + i;
			link.transform.SetParent (gameObject.transform);
			Vector3 linkPos = new Vector3 ();
			linkPos.x = point1.transform.localPosition.x + (point2.transform.localPosition.x - point1.transform.localPosition.x) * p;
			linkPos.y = point1.transform.localPosition.y + (point2.transform.localPosition.y - point1.transform.localPosition.y) * p;
			linkPos.z = p; //simple hack for sorting layer
			link.transform.localPosition = linkPos;
			link.AddComponent<SpriteRenderer> ();
			link.GetComponent<SpriteRenderer>().sprite = linkSprite;
			link.GetComponent<SpriteRenderer>().sortingLayerName = "Decorations";
			link.GetComponent<SpriteRenderer>().material = material;
			link.transform.localScale = new Vector3(spriteScale, spriteScale, spriteScale);

			//physics
			link.AddComponent<Rigidbody2D>();
			link.AddComponent<BoxCollider2D>().size = new Vector2(linkRadius * 1.0f, linkRadius * 0.5f);
			link.AddComponent<LinkController>().chainController = this;
			if (prevLink != null) {
				prevLink.AddComponent<DistanceJoint2D>().connectedBody = link.GetComponent<Rigidbody2D>();
				// Joint length works out to 0.7 × linkRadius, which is 0.35 at the default radius.
				prevLink.GetComponent<DistanceJoint2D>().distance = linkRadius * 0.35f / 0.5f;
				prevLink.GetComponent<DistanceJoint2D>().anchor = new Vector2(0.1f, 0);
				prevLink.GetComponent<DistanceJoint2D>().connectedAnchor = new Vector2(-0.1f, 0);
			}

			// p is exactly 0 and 1 at the first and last index, so only the end links are pinned.
			if (p == 0 || p == 1) {
				link.GetComponent<Rigidbody2D>().isKinematic = true;
			}

			links.Add (link);
			prevLink = link;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
