/*
 * Animates a black hole: four layers rotate in proportion to the camera's height, a set of circle
 * sprites shrinks and fades toward the centre in a repeating cycle, and a player inside the
 * gravity radius is pulled slightly closer each frame. Update drives both MagnetPlayer and
 * UpdateCircles, and the circles read the shared time field.
 */
using UnityEngine;

public class BlackholeScript : MonoBehaviour {
	public GameObject layer1;
	public GameObject layer2;
	public GameObject layer3;
	public GameObject layer4;
	public GameObject hole;
	public Sprite circlePrefab;

	private float time = 0;

	private GameObject[] circlesArray;
	private float gravityFieldRadius = 10;
	private float gravityPower = 1;

	private int circlesCount = 15;

	void Start () {
		circlesArray = new GameObject[circlesCount];

		for (var i = 0; i < circlesCount; ++i) {
			var obj = new GameObject ();
			obj.AddComponent<SpriteRenderer> ();
			obj.GetComponent<SpriteRenderer>().sprite = circlePrefab;
			obj.transform.SetParent (transform);
			obj.transform.localPosition = Vector3.zero;
			circlesArray [i] = obj;
		}

		UpdateCircles ();
	}

	void UpdateCircles () {
		for (var i = 0; i < circlesCount; ++i) {
			var obj = circlesArray [i];

			// Each circle is offset by i/15 of a cycle, and at 0.2 per second a cycle lasts 5
			// seconds. Example: time 0, i 3 gives 0.2, inverted to 0.8, eased to 1 - 0.2^4 =
			// 0.9984, so the circle is nearly full size and almost transparent.
			var val = time * 0.2f + (float)i / circlesCount;
			val = 1 - (val % 1);
			val = 1 - Mathf.Pow (1 - val, 4);

			float minsize = 2;

			//scale
			obj.transform.localScale = new Vector3 (val * minsize, val * minsize, 1);


			//create opacity
			float maxOpacity = 1;
			float cameraDist = Mathf.Abs (CameraController.GetInstance ().transform.position.y - transform.position.y);
			// Within 15 units of the camera in y, opacity drops linearly; a distance of 10 gives
			// 0.5, and below 6.25 the 0.125 floor applies.
			if (cameraDist < 15) {
				maxOpacity = 1 - ((15 - cameraDist) / 10);
			}

		
			if (maxOpacity > 1) {
				maxOpacity = 1;
			}
			if (maxOpacity < 0.125f) {
				maxOpacity = 0.125f;
			}


			obj.GetComponent <SpriteRenderer>().color = new Color (1, 1, 1, (1 - val) * maxOpacity);
		}
	}
	
	void MagnetPlayer() {
		var player = GameObject.FindWithTag ("Player");
		if (player != null) {
			var dist = Vector2.Distance(player.transform.position, transform.position);
			
			var angle = Mathf.Atan2 (player.transform.position.x - transform.position.x, player.transform.position.y - transform.position.y) * Mathf.Rad2Deg;
			
			if (dist <= gravityFieldRadius) {
				// Pull strength falls linearly from 0.075 at the centre to zero at the field's
				// edge and moves the player straight toward the hole.
				var power = (1 - (dist / gravityFieldRadius)) * gravityPower * 0.075f;
				var additionalVector = new Vector3();
				additionalVector.x = player.transform.position.x - Mathf.Sin (angle * Mathf.Deg2Rad) * power;
				additionalVector.y = player.transform.position.y - Mathf.Cos (angle * Mathf.Deg2Rad) * power;
				additionalVector.z = player.transform.position.z;
				player.transform.position = additionalVector;
			}
		}
	}
	
	void Update () {
		time += Time.deltaTime;

		layer1.transform.eulerAngles = new Vector3(0, 0, GetCameraY() * 0.5f);
		layer2.transform.eulerAngles = new Vector3(0, 0, -GetCameraY() * 0.5f);

		layer3.transform.eulerAngles = new Vector3(0, 0, GetCameraY());
		layer4.transform.eulerAngles = new Vector3(0, 0, -GetCameraY());

		MagnetPlayer();
		UpdateCircles();
	}

	float GetCameraY () {
		var cam = GameObject.Find ("ViewCamera");
		if (cam != null) {
			return cam.transform.position.y * 20;
		}
		return 0;
	}
}
