using UnityEngine;

public class MenuBackButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Frame 0 is the main menu.
	/// </summary>
	public void onClick()
	{
		AudioController.PlayTap();
		MenuUI.showFrame(0);

	}
	
	/// <summary>
	/// Frame 1 is the chapter list.
	/// </summary>
	public void GoToChapters()
	{
		AudioController.PlayTap();
		MenuUI.showFrame(1);

	}
}
