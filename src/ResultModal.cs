/*
 * Fills the level-complete panel from a LevelResult: names, best time, and three task rows, each
 * with a star that plays a new-star animation when newly earned or fades otherwise. GetInstance
 * finds the panel by the object name "Results".
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultModal : MonoBehaviour {


	public GameObject chapterName;
	public GameObject missionNumber;
	public GameObject timeValue;
	public GameObject timeIcon;

	public GameObject option1;
	public GameObject option2;
	public GameObject option3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}


	public void Init(LevelResult result)
	{

		chapterName.GetComponent<Text>().text = result.level.chapter.name;
		missionNumber.GetComponent<Text>().text = result.level.name;
		
		string time =  Utils.FloatToTimeString(result.bestTime);
		
		timeValue.GetComponent<Text>().text = time ;
		
		Vector2 position = new Vector2(0,timeIcon.transform.localPosition.y);
		
		// Places the clock icon left of the time text by 0.2 per character plus 0.25; for example,
		// a 4-character time puts it 1.05 left of the text.
		position.x = timeValue.transform.localPosition.x -  time.Length * 0.1f * 2 - 0.25f;
		
		timeIcon.transform.localPosition = position;
		
		
			// Each row's star shows whether that star is held. Newly earned stars play
			// PlayAnimationNew and the rest play PlayFadeOut, with a different value passed per
			// row (-0.2, -0.5, -0.8).
			option1.transform.Find("StatusYes").gameObject.SetActive(result.star1);
		
		if(result.newStar1)
		{
			option1.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayAnimationNew(-0.2f);
		}
		else
		{
			option1.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayFadeOut(-0.2f);
		}


		
			option2.transform.Find("StatusYes").gameObject.SetActive(result.star2);
		if(result.newStar2)
		{
			option2.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayAnimationNew();
		}
		else
		{
			option2.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayFadeOut(-0.5f);
		}



			option3.transform.Find("StatusYes").gameObject.SetActive(result.star3);
		
		if(result.newStar3)
		{
			option3.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayAnimationNew();
		}
		else
		{
			option3.transform.Find("StatusYes").gameObject.GetComponent<StarAnimation>().PlayFadeOut(-0.8f);
		}
		
		// Task titles are localised using the key "mission-task-" plus the level's task id.
		option1.transform.Find("Title").gameObject.GetComponent<Text>().text =  Lang.get("mission-task-" + result.level.task1);
		option2.transform.Find("Title").gameObject.GetComponent<Text>().text =  Lang.get("mission-task-" + result.level.task2);
		option3.transform.Find("Title").gameObject.GetComponent<Text>().text =  Lang.get("mission-task-" + result.level.task3);
	}	
	public static ResultModal GetInstance()
	{
		GameObject GO = GameObject.Find("Results");
		if(GO != null)
		{
			return GO.GetComponent<ResultModal>();
		}
		return null;
	}

}
