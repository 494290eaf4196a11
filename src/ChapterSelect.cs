/*
 * Fills a horizontal strip with one card per chapter, from either the campaign or the DLC list,
 * and scrolls to the furthest chapter unlocked by sequence. Start builds the campaign list,
 * SwitchChaptersList rebuilds it with the other list, and Escape returns to the main menu frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterSelect : MonoBehaviour {

	public static ChapterSelect instance;

	public GameObject listContainer;
	public GameObject prefab;

    // Use this for initialization
    void Start () {
		
		instance = this;

		this.BuildChaptersList(true);


    }
	/// <summary>
	/// Remembers which list is shown so SwitchChaptersList can flip it.
	/// </summary>
	private bool showCampaignBranch = false;

	public void SwitchChaptersList()
	{
		this.BuildChaptersList(!showCampaignBranch);
	}

	public void BuildChaptersList(bool showCampaignBranch)
	{
		this.showCampaignBranch = showCampaignBranch;

		// Removal is capped at 100 children; past that an error is logged and the rest stay.
		// Destroy is deferred to the end of the frame, so childCount stays fixed and indexing by i
		// is stable.
		int iterations = 100;
		for(int i = 0;i < listContainer.transform.childCount; i++)
		{
			Transform child = listContainer.transform.GetChild(i);
			Destroy(child.gameObject);

			iterations--;
			if(iterations <= 0)
			{
				Debug.LogError("BREAK IT");
				break;
			}
		}

		List<Chapter> chaptersCollection;
		if(this.showCampaignBranch)
		{
			chaptersCollection = Game.instance.GetCampaignChapters();
		}
		else
		{
			chaptersCollection = Game.instance.GetChaptersDLC();
		}

		// Ends as the highest index with avaliableBySequence set, or stays 0 when none qualify.
		int lastAvaliableChapterIndex = 0;

		for(int i = 0;i < chaptersCollection.Count; i++)
		{
			Chapter chapter = chaptersCollection[i];
			
			if(chapter.avaliableBySequence)
			{
				lastAvaliableChapterIndex = i;
			}
			
			GameObject container = GameObject.Instantiate(this.prefab);
			container.GetComponent<ChapterView>().InitChapter(chapter);
			container.transform.SetParent(listContainer.transform);
			// Cards sit 350 units apart, so the fourth chapter (i = 3) lands at x = 1050.
			container.transform.localPosition = new Vector3(i * 350,75,0);
			container.transform.localScale = new Vector3(1,1,1);
			container.SetActive(true);
		}

		// The template is hidden after cloning, and each clone is activated explicitly above.
		this.prefab.SetActive(false);

		this.GetComponent<SwipeSnap>().cellCount.x = chaptersCollection.Count;
		
		this.GetComponent<SwipeSnap>().SwipeToSlide(lastAvaliableChapterIndex);

	}



    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MenuUI.showFrame(0);
		}
    }
}
