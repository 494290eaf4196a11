/*
 * Keeps the view camera at x 0 and eases its height toward a target each unpaused frame. When the
 * rocket drifts more than 15 units vertically from the camera, it explodes the rocket and fails
 * the level. Start ends at the fixed position (0,-10,-25) whether or not a target is set.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(target != null){
		transform.position = target.transform.position;
		}
		transform.position = new Vector3(0,-10,-25);
	}

	public GameObject target;
	public bool followTarget = true;
	public uint smoothing = 10;
	public void refreshPosition(){
		if(followTarget && target != null)
		{
			float targetY;
			targetY = target.transform.position.y;
			
			// Clamping to 5 stops the camera from following the target below height 5.
			if(targetY < 5)
			{
				targetY = 5;
			}

			 Vector3 newPos = new Vector3(0, 0, gameObject.transform.position.z);

				// This is a weighted average. With smoothing 10, camera y 0 and target y 11, the
				// new y is (11+0)/11 = 1, so the camera closes 1/11 of the gap per frame.
				newPos.y = ((targetY + (transform.position.y * smoothing))/(smoothing+1));
				gameObject.transform.position = newPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!Game.paused){

		refreshPosition();

		GameObject rocket = GameObject.FindWithTag("Player");

		if(rocket != null){
				float dist = Mathf.Abs(transform.position.y - rocket.transform.position.y);
				if(dist > 15){
						rocket.GetComponent<RocketController>().explode();
						LevelController.GetInstance().OnFailed();
				}
		}
		}
	}

	public static Vector2 getPosition()
	{
		return new Vector2(){
		x = GetInstance().transform.position.x,
		y = GetInstance().transform.position.y,
		};
	}



	public static CameraController GetInstance()
	{
		// The camera is looked up by name on every call and is null if absent; getPosition assumes
		// it exists.
		GameObject cam = GameObject.Find("ViewCamera");
		if(cam != null)
		{
			return cam.GetComponent<CameraController>();
		}

		return null;
	}
}
