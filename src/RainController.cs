/*
 * Lightning flicker: intensity eases toward 1 by 1/11 of the gap each frame, and with a 0.25%
 * chance per frame it jumps to 3.5.
 */
using UnityEngine;

public class RainController : MonoBehaviour {

    public GameObject directionalLight;
	
	void Start () {
	
	}
	
	void Update ()
    {
        Light lightComponent = this.directionalLight.GetComponent<Light>();
        
        lightComponent.intensity = (1.0f + lightComponent.intensity * 10.0f) / 11.0f;
        
        if (Random.Range(0.0f, 1.0f) < 0.0025f)
        {
            lightComponent.intensity = 3.5f;
        }
	}
}
