using UnityEngine;

public class TutorialScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Called at the end of the tutorial animation, so it hands off to GameUI.
	/// </summary>
	public void OnAnimationFinished(){
		GameUI.GetInstance().OnTutorialAnimationFinished();
	}
}
