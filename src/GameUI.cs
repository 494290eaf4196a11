/*
 * Keeps the in-game modal state. ShowModal hides everything, sets currentState, pauses the game
 * and then shows the one modal named; an empty or unknown name unpauses instead and restores the
 * top and bottom panels. The tutorial is created from Resources on demand and destroyed when its
 * animation ends, which starts play.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI:MonoBehaviour
{
	public GameObject panelTop;
	public GameObject panelBottom;
	public GameObject modalResult;
	public GameObject modalMapFailed;
	public GameObject modalScenario;
	public GameObject modalPaused;
	public GameObject modalTutorial;

	public GameObject modalContainer;


	/// <summary>
	/// Empty means no modal is open, and pausing via Escape or OnPause is allowed only then.
	/// </summary>
	public string currentState = string.Empty;

	public static bool escAvailable = true;

	void Start()
	{

		ShowModal(string.Empty);

		// The scenario is shown after ShowModal, so currentState stays empty and the game stays
		// unpaused while it is visible.
		modalScenario.SetActive(true);

		escAvailable = true;

	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(currentState == string.Empty && escAvailable)
			{
				ShowModal("paused");
			}
		}


	}
	public void ShowPanels()
	{
		panelTop.SetActive(true);
		panelBottom.SetActive(true);

	}

	public void HidePanels()
	{
		panelTop.SetActive(false);
		panelBottom.SetActive(false);

	}
	public void ShowTutorial()
	{

		modalTutorial = Instantiate(Resources.Load("other/Tutorial")) as GameObject;
		modalTutorial.transform.SetParent(modalContainer.transform);

		modalTutorial.transform.localPosition = new Vector3(0,-8.9f,0);
		modalTutorial.transform.localScale = new Vector3(1,1,1);
		

		// ShowModal first runs HideModal, which deactivates the new tutorial, so the "tutorial"
		// case turns it back on.
		ShowModal("tutorial");
	}
	static Dictionary<string,int> kh;
	public void OnTutorialAnimationFinished()
	{
		ShowModal(string.Empty);
		Destroy(modalTutorial);


		// Play starts only after the tutorial modal is cleared and destroyed.
		LevelController.GetInstance().OnStartPlay();
	}
	public void ShowModal(string type)
	{
		HideModal();
		HidePanels();
		currentState = type;

		Game.paused = true;

		switch(type)
		{
			case "result":
				modalResult.SetActive(true);
				// "result" also plays the win sound, and "map-failed" fills the failed panel from
				// the current level.
				AudioController.Play("win",5);
				break;
			case "map-failed":
				modalMapFailed.SetActive(true);
				modalMapFailed.GetComponent<FailedModal>().Init(Game.currentLevel);
				break;
			case "scenario":
				modalScenario.SetActive(true);
				break;
			case "paused":
				modalPaused.SetActive(true);
				break;
			case "tutorial":

				if(modalTutorial != null)
				{
					modalTutorial.SetActive(true);
				}
				break;
			default:
				Game.paused = false;
				ShowPanels();
			break;
		}
	}

	public void HideModal()
	{
		ShowPanels();
		currentState = string.Empty;

		Game.paused = false;
		
		modalResult.SetActive(false);
		modalMapFailed.SetActive(false);
		modalScenario.SetActive(false);
		modalPaused.SetActive(false);

		
		if(modalTutorial != null)
		{
			modalTutorial.SetActive(false);
		}
	}
	public static GameUI GetInstance()
	{
		// Looks up the object named "UI" on every call and returns null when it is absent.
		GameObject GO = GameObject.Find("UI");
		if(GO != null)
		{
			return GO.GetComponent<GameUI>();
		}
		return null;
	}
}
