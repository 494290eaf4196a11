using UnityEngine;

/// <summary>
/// Relays the end of the overlay animation to its SceneTransition. parent must be assigned.
/// </summary>
public class TransitionCallback : MonoBehaviour {

	public SceneTransition parent;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnFinish()
	{
		this.parent.OnFinish();
	}
}
