/*
 * Shows the current level's mode indicator and a running time readout. On start, only the one of
 * six mode objects that matches the current level's mode id is switched on. Each frame, the level
 * controller's time value is floored to whole seconds and written, with a localized unit, into a
 * Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomPanel : MonoBehaviour {

	public GameObject time;
	public GameObject mode1;
	public GameObject mode2;
	public GameObject mode3;
	public GameObject mode4;
	public GameObject mode5;
	public GameObject mode6;

	void Start () {
		// With no current level, the mode objects keep whatever active state the scene gave them.
		if (Game.currentLevel != null)
        {
            ShowModes(Game.currentLevel.modeId);
        }
	}

	private void ShowModes(int number)
	{
		// Clearing all six first leaves at most one active. An id outside 1–6, such as the 0 that
		// Level.modeId returns for an unknown task, leaves all of them hidden.
		HideModes();
		switch(number)
		{
		case  1:
			mode1.SetActive(true);
			break;
		case  2:
			mode2.SetActive(true);
			break;
		case  3:
			mode3.SetActive(true);
			break;
		case  4:
			mode4.SetActive(true);
			break;
		case  5:
			mode5.SetActive(true);
			break;
		case  6:
			mode6.SetActive(true);
			break;
		}
	}

	private void HideModes()
	{
		mode1.SetActive(false);
		mode2.SetActive(false);
		mode3.SetActive(false);
		mode4.SetActive(false);
		mode5.SetActive(false);
		mode6.SetActive(false);
	}

	void Update () 
	{
		this.time.GetComponent<Text>().text = Mathf.Floor(LevelController.GetInstance().time) + " " +  Lang.get("sec");
	}
}
