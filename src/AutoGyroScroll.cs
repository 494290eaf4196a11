/*
 * Rotates the object about z by the averaged accelerometer x reading times 90 degrees.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoGyroScroll : MonoBehaviour {
	private List<float> middleValues;
	private int smooth = 16;

	void Start () {
		middleValues = new List<float> ();
	}
	
	void Update () {
		// Trimming runs before the add, so the average spans up to 17 samples.
		while (middleValues.Count > smooth) {
			middleValues.RemoveAt (0);
		}

		middleValues.Add (Input.acceleration.x);

		float sum = 0;
		foreach (float v in middleValues) {
			sum += v;
		}

		transform.eulerAngles = new Vector3(0, 0, sum / middleValues.Count * 90);
	}
}
