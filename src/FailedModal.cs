/*
 * Drives the level-failed panel. Init writes the chapter and level names, and Update checks lives
 * every frame to switch between the out-of-lives and lives views and to toggle the rollback
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailedModal : MonoBehaviour {

	public GameObject chapterName;
	public GameObject missionNumber;
	public GameObject noLifes;
	public GameObject haveLifes;
	public GameObject lifeCount;
	public GameObject label;
	public GameObject rollbackButton;
	public GameObject lifesContainer;

	// Use this for initialization
	void Start () {
	
		instance = this;

		
		// Shows how many lives an ad grants, read from the "ad-lifes-count" setting.
		label.GetComponent<Text>().text = "+" + Game.GetIntValue("ad-lifes-count");

		// Runs once at start so the panel is correct before the first frame.
		this.Update();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Game.instance.lifes > 0)
		{

			noLifes.SetActive(false);
			haveLifes.SetActive(true);
			lifeCount.GetComponent<Text>().text = Game.instance.lifes.ToString();


			// Rollback needs the level to allow it and the level controller to report it
			// available. When the button shows, the lives block moves up to y = 1; otherwise it
			// sits at y = -0.75.
			if(Game.currentLevel.canRollback && LevelController.GetInstance().rollbackAvailable)
			{
				this.rollbackButton.SetActive(true);
				this.lifesContainer.transform.localPosition = new Vector3(0,1,0);
			}
			else
			{
				this.rollbackButton.SetActive(false);
				this.lifesContainer.transform.localPosition = new Vector3(0,-0.75f,0);
			}

		}
		else
		{
			noLifes.SetActive(true);
			haveLifes.SetActive(false);
		}
	}
	public void Init(Level level)
	{
		
		
		chapterName.GetComponent<Text>().text = level.chapter.name;
		missionNumber.GetComponent<Text>().text = level.name;
	}
	private static FailedModal instance;
	public static FailedModal GetInstance()
	{
		// The static instance set in Start is returned, which is null before Start runs.
		return FailedModal.instance;
	}
}
