/*
 * Pulses a darkness sprite's alpha and keeps this object on the player-tagged object's position
 * and rotation each frame.
 */
using UnityEngine;

public class RocketFlashLight : MonoBehaviour {
	public GameObject darkness;
	private float time;
	public float lightAlha = 1f;
	
	void Start() {
	}

	void Update() {
		time += Time.deltaTime;
		// Reduces to |sin(5t)|·0.2·lightAlha, so with lightAlha 1 the alpha swings between 0 and
		// 0.2.
		float alpha = (1f - (1 - Mathf.Abs(Mathf.Sin(time * 5f) * 0.2f)))*lightAlha;
		darkness.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,alpha);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player && player.active) {
			transform.position = player.transform.position;
			transform.rotation = player.transform.rotation;
		}
	}
}
