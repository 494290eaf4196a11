/*
 * Turns rotateTarget by -5 degrees about z every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class WindmealDecoration : MonoBehaviour {

    public GameObject rotateTarget;

	void Start () {
	
	}

	void Update () {
	    this.rotateTarget.transform.Rotate(new Vector3(0, 0, -5));
	}
}
