/*
 * Attaches a light to the player and a darkness overlay to the view camera at start, then shows
 * the darkness and hides the light once the player-tagged object is gone.
 */
using UnityEngine;

public class ThemeSpaceStation : MonoBehaviour {
	public GameObject darkness;
	public GameObject light;
	private bool active = true;
	
	// Use this for initialization
	void Start () {
		light.SetActive(true);
		darkness.SetActive(false);
		if (light != null) {
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null) {
				light.transform.SetParent(player.transform);
				light.transform.localPosition = new Vector3(0, 1, 0);
				light.transform.localEulerAngles = Vector3.zero;
			}
		}
		if (darkness != null) {
			GameObject viewCamera = GameObject.Find("ViewCamera");
			if (viewCamera != null) {
				darkness.transform.SetParent(viewCamera.transform);
				// Offset 25 along the camera's local z puts the overlay in front of the camera.
				darkness.transform.localPosition = new Vector3(0, 0, 25);
				darkness.transform.localEulerAngles = Vector3.zero;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (active) {
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			// Clearing active in HideLight stops this per-frame search after the first hide.
			if (!player) {
				HideLight();
			}
		}
	}
	
	public void HideLight() {
		active = false;
		if (darkness != null) {
			darkness.SetActive(true);
		}
		if (light != null) {
			light.SetActive(false);
		}
	}
}
