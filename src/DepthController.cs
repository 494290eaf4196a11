/*
 * Parallax layer: each frame it keeps its start x and z, and sets y from the camera's y pulled
 * back toward its start y by farFactor.
 */
using UnityEngine;

public class DepthController : MonoBehaviour {

	private Vector3 basePosition;
	public float farFactor = 1;

	void Start () {
		this.basePosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
	}
	
	void Update () {
		Vector2 cameraPos = CameraController.getPosition();
		
        Vector2 delta = new Vector2();
        delta.x = cameraPos.x - this.basePosition.x;
        delta.y = cameraPos.y - this.basePosition.y;
        		
        Vector3 result = new Vector3();
		result.x = this.basePosition.x;
		// A farFactor of 1 holds the start y, 0 follows the camera, and 0.5 sits halfway between
		// them.
		result.y = cameraPos.y - delta.y*this.farFactor;
		result.z = this.basePosition.z;
		this.transform.position = result;
	}
}
