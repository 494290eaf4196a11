/*
 * Lays out a chapter's levels as swipeable pages of nine buttons in a 3×3 grid, marks each as
 * available or locked, and passes the page count to SwipeSnap for paging. Escape goes back to the
 * chapter frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour {

	public GameObject listContainer;
	public GameObject title;

	private float gridSize = 165;

	// Use this for initialization
	void Start () {
	}
	public void ClearView()
	{
		foreach(Transform child in this.listContainer.transform)
		{
			Destroy(child.gameObject);
		}
	}


	public void InitView(Chapter chapter)
	{


		this.ClearView();


		this.title.GetComponent<Text>().text = chapter.name;

		List<Level> levelsCollection = Game.instance.GetChapterLevels(chapter.id);

		// For example, 20 levels give ceil(20/9) = 3 pages, the last holding 2; a chapter with no
		// levels gets no pages.
		float pagesCount = Mathf.Ceil( levelsCollection.Count / 9f );

		int counter = 0;
		List<int> availableLevels = Game.instance.GetAvaliableLevelIds();
		// Pages sit 500 units apart. counter carries over between pages, so each level is placed
		// exactly once.
		for(int page = 0 ; page < pagesCount; page ++ )
		{
			GameObject pageObject = new GameObject();
			pageObject.name = "Level Page " + (page + 1);

			pageObject.transform.SetParent(this.listContainer.transform);

			pageObject.transform.localPosition = new Vector2(page * 500,0);
			pageObject.transform.localScale = new Vector3(1,1,1);
			

			for(int row=0; row < 9 && counter < levelsCollection.Count; counter++, row++)
			{
				
				Level level = levelsCollection[counter];
				Vector2 position = new Vector2();
				
				// Row 0 lands at (-165, 182), row 4 at (0, 50) and row 8 at (165, -82), giving
				// columns 165 apart and rows 132 apart.
				position.x = ((row % 3) - 1 ) * this.gridSize;
				position.y = (1 -Mathf.Floor(row / 3)) * this.gridSize * 0.8f + 50;
				
				GameObject levelGO  = (GameObject)Instantiate(Resources.Load("menu/Level"));
				
				// Availability comes from Game's list of unlocked level ids.
				bool isAvailable = availableLevels.Contains(level.id);
				levelGO.GetComponent<LevelButtonController>().InitLevel(level,isAvailable);
				
				levelGO.transform.SetParent(pageObject.transform);
				
				levelGO.transform.localPosition = position;
				
				float scale = 0.8f;
				
				levelGO.transform.localScale = new Vector3(scale,scale,scale);
			}
			
		}

		SwipeSnap swipe = this.GetComponent<SwipeSnap>();
		swipe.cellCount.x = pagesCount;
		swipe.InitPaging((int)pagesCount);

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MenuUI.showFrame(1);
		}
	}
}
