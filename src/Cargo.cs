/*
 * Ties this cargo to the object named "Rocket" with a spring joint and draws a rope sprite between
 * them, turned and stretched every frame. A random-pitch stretch sound plays when the gap grows
 * past 2.65. A platform hit faster than 10 fails the level and detaches the rope, and so does
 * losing the rocket. Detaching is held off for the first second.
 */
using UnityEngine;

public class Cargo : MonoBehaviour {

	public Sprite rope;

	GameObject ropeContainer;

	GameObject rocket;
	bool bind = true;
	AudioSource stretch;
	// Use this for initialization
	void Start () {
		rocket = GameObject.Find("Rocket");
		if(rocket == null)
		{
			Debug.LogWarning("Cargo - Rocket not find");
		}
		gameObject.AddComponent<SpringJoint2D>();
		var joint = gameObject.GetComponent<SpringJoint2D>();
		joint.connectedBody = rocket.GetComponent<Rigidbody2D>();
		joint.autoConfigureDistance = false;
		
		joint.distance = 1;
		joint.anchor = new Vector2(0, 0.25f);
		// The joint is anchored 1 unit above the bottom of the rocket's collider; for a collider 4
		// tall that is -2+1 = -1.
		joint.connectedAnchor = new Vector2(0, -rocket.GetComponent<BoxCollider2D>().size.y/2 + 1);

		gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
		gameObject.GetComponent<Rigidbody2D>().mass = 0.3f;

		// The container sits at the cargo's origin, so turning and scaling it pivots the rope
		// around the cargo. The sprite is offset 0.5 upward so it extends from the cargo toward
		// the rocket.
		ropeContainer = new GameObject();
		ropeContainer.transform.SetParent(transform); 
		ropeContainer.transform.localPosition = new Vector3();

		GameObject ropeObject = new GameObject();
		ropeObject.transform.SetParent(ropeContainer.transform);
		ropeObject.AddComponent<SpriteRenderer>();
		ropeObject.GetComponent<SpriteRenderer>().sprite = rope;
		ropeObject.GetComponent<SpriteRenderer>().sortingLayerName = "Decorations";
		ropeObject.transform.localPosition = new Vector3(0,0.5f,0);

		// The returned source is kept so OnStretch can replay it.
		stretch = AudioController.Play("stretch", 0.5f);
	}

	void OnStretch(){
		stretch.pitch = Random.Range(1f,2f);
		stretch.Play();
	}

	float lastDist;

	float stretchDist = 2.65f;

	/// <summary>
	/// This is a grace period in seconds. Update clamps it to exactly 0 because Unbind tests for
	/// equality with 0.
	/// </summary>
	float unbindableTime = 1;
	
	// Update is called once per frame
	void Update () {

		if(unbindableTime > 0){
			unbindableTime -= Time.deltaTime;
			if( unbindableTime < 0) unbindableTime = 0;
		}

		if(rocket != null){

		// Velocity loses 2.5% per frame, which damps the swing.
		GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * 0.975f;

		Vector2 dif = new Vector2();
		// The x difference is cargo minus rocket and the y difference is rocket minus cargo. With
		// Atan2(x,y), a rocket straight above gives 0°, and a rocket to the left gives a positive
		// angle that turns the rope counterclockwise toward it.
		dif.x = transform.position.x - rocket.transform.position.x;
		dif.y = rocket.transform.position.y - transform.position.y;
		Vector3 angle = new Vector3();
		// The Atan2 result in radians is converted to degrees.
		angle.z = Mathf.Atan2(dif.x, dif.y) * Mathf.Rad2Deg;
		ropeContainer.transform.eulerAngles = angle;
		float dist = Vector2.Distance(dif, Vector2.zero);

		// The sound plays only on the frame the gap crosses the threshold outward; lastDist starts
		// at 0.
		if(lastDist < stretchDist && dist > stretchDist){
			OnStretch();
		}

		lastDist = dist ;

		Vector3 scale = new Vector3(1,1,1);
		// The local y scale equals the distance, so the rope's length follows the gap.
		scale.y = Vector3.Distance(rocket.transform.position, transform.position) * 1f;
		ropeContainer.transform.localScale = scale;
		}
		else{
			Unbind();
		}
	}

		void Unbind(){
			// The bind flag makes detaching happen once. During the grace period nothing happens,
			// and Update retries on later frames while the rocket is missing.
			if(bind && unbindableTime == 0){
		bind = false;
		GetComponent<SpringJoint2D>().enabled = false;
		ropeContainer.SetActive(false);

		}
		}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Platform")
		{
			if (collision.relativeVelocity.magnitude > 10)
			{

				LevelController.GetInstance().OnFailed();
				Unbind();
				AudioController.Play("broken-glass", 0.5f);
			}
		}
	}
}
