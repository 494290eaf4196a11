using UnityEngine;

public class MapButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Private with an empty body, so a click here does nothing.
	/// </summary>
	void onClick()
	{

	}
}
