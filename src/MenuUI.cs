/*
 * Switches the menu between its main, chapter and level frames through a static instance set in
 * Start.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour {

	public static MenuUI instance;

	public GameObject mainFrame;
	public GameObject chapterFrame;
	public GameObject levelFrame;

	// Use this for initialization
	void Start () {
		MenuUI.instance = this;

		showFrame(0);

		Game.ShowRateDialogIfNeed();

		AudioController.PlayMusic("main");

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Works only after Start has set instance. An index of 1 shows chapters, 2 shows levels, and
	/// any other value shows the main frame.
	/// </summary>
	public static void showFrame(int frameIndex)
	{
		MenuUI.instance.mainFrame.SetActive(false);
		MenuUI.instance.chapterFrame.SetActive(false);
		MenuUI.instance.levelFrame.SetActive(false);

		switch(frameIndex)
		{
			case 1:
				MenuUI.instance.chapterFrame.SetActive(true);
				break;
			case 2:
				MenuUI.instance.levelFrame.SetActive(true);
				break;
			default:
				MenuUI.instance.mainFrame.SetActive(true);
				break;

		}
	}
}
