using UnityEngine;

public class CloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClick()
	{
		Application.Quit();

	}
	public void onClick1()
	{
		Game.instance.ClearProgress();
	}
	public void onClick2()
	{
		// Lives can be pushed up or down here with no bounds.
		Game.instance.lifes --;
	}

	public void onClick3()
	{
		Game.instance.lifes ++;
	}
}
