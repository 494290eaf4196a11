using UnityEngine;

public class DecorFireCamp : MonoBehaviour {

	float time;

	public GameObject lightObject;
	// Use this for initialization
	void Start () {
		// A random start time, so campfires flicker out of phase.
		time = Random.Range(0f,99f);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Two sine waves at unrelated rates keep the intensity within 0.45 to 1.55.
		float intensity = 1 + Mathf.Sin(time * 5)*0.35f + Mathf.Sin(time * 18.3f)*0.2f;
		lightObject.GetComponent<Light>().intensity = intensity;
	}
}
