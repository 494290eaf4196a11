using UnityEngine;

public class PlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A reflection-style callback name: private, yet still reachable by message.
	/// </summary>
	void onClick()
	{
		AudioController.PlayTap();
		MenuUI.showFrame(1);
		NotificationSystem.ReschedulePermanentInvite();
	}
}
