/*
 * Shows one chapter card. RefreshView picks a single status overlay from the chapter's purchase,
 * sequence and star state. OnPress turns a tap into a purchase, starts a chapter's only available
 * level, or opens level select. Update sways the card and records where each press began, so
 * OnPress can tell a tap from a swipe by distance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ChapterView : MonoBehaviour {

	public GameObject thumb;

	public GameObject title;
	
	public GameObject progress;
	public GameObject currentStars;
	public GameObject totalStars;
	public GameObject details;
	public GameObject locked;
	public GameObject complete;

	public GameObject newStatus;
	public GameObject buy;
	public GameObject starsNotEnough;






	private Chapter chapter;

	// Use this for initialization
	void Start () {
		// A random phase keeps neighbouring cards swaying out of step.
		this.time = Random.Range(0,10f);

	}
	float time;
	float dist;

	/// <summary>
	/// Set true only in RefreshView, for a chapter unlocked by sequence with enough stars; OnPress
	/// returns early while it is false.
	/// </summary>
	public bool avaliable = false;
	void Update()
	{
		this.time += Time.deltaTime;

		// Sways up to 3 degrees either way around z, with one full cycle every 2π seconds.
		this.transform.localEulerAngles = new Vector3(0,0,Mathf.Sin(this.time * 1f) * 3f);

		if (Input.GetMouseButtonDown(0))
		{
			// Mouse and touch both feed OnDown and OnUp, but only the down position is used, by
			// OnPress.
			this.OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}
		

		if (Input.GetMouseButtonUp(0))
		{
			this.OnUp(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}

		
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				this.OnDown(touch.position);
			}
			else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			{
				this.OnUp(touch.position);
			}

		}


	}
	Vector2 startMousePosition;
	void OnDown(Vector2 pos )
	{
		this.startMousePosition = pos;
		
	}

	void OnUp(Vector2 pos )
	{

	}
	public void InitChapter(Chapter chapter)
	{
		this.chapter = chapter;
		
		this.RefreshView();
	}
	ChapterResult chapterResult;
	public void RefreshView()
	{

		// All overlays are cleared first so that only one of buy, complete, new, details,
		// starsNotEnough or locked ends up shown.
		this.details.SetActive(false);
		this.locked.SetActive(false);
		this.complete.SetActive(false);
		this.newStatus.SetActive(false);
		
		this.buy.SetActive(false);
		this.starsNotEnough.SetActive(false);
		
		// The thumbnail is loaded from Resources under menu/chapters by chapter id.
		Sprite thumb = Resources.Load("menu/chapters/thumb-" + this.chapter.id,typeof(Sprite)) as Sprite;
		this.thumb.GetComponent<SpriteRenderer>().sprite = thumb;
		
		this.title.GetComponent<Text>().text = this.chapter.name;
		
		this.complete.transform.FindChild("Name").GetComponent<Text>().text = this.chapter.name;
		this.newStatus.transform.FindChild("Name").GetComponent<Text>().text = this.chapter.name;
		this.buy.transform.FindChild("Name").GetComponent<Text>().text = this.chapter.name;
		this.buy.transform.FindChild("Price").GetComponent<Text>().text = "$" + this.chapter.price.ToString();
		
		this.chapterResult = Game.instance.GetChapterResult(this.chapter.id);

		// Unpaid paid DLC takes precedence over every other state; after that, sequence and then
		// stars decide. For example, a chapter at 40% progress shows details with its star counts.
		if(this.chapter.type == Chapter.TYPE_PAID_DLC && !this.chapter.alreadyPaid)
		{
			this.buy.SetActive(true);
		}
		else if(this.chapter.avaliableBySequence)
        {
			if(this.chapter.starsEnough)
			{
				this.avaliable = true;
				
				int percentValue = this.chapterResult.GetPercentProgress();
				
				if(percentValue == 100)
				{
					this.complete.SetActive(true);
				}
				else if(percentValue == 0 )
				{
					this.newStatus.SetActive(true);
				}
				else
				{
					this.details.SetActive(true);
					this.progress.GetComponent<Text>().text = percentValue.ToString() + "%";
					this.currentStars.GetComponent<Text>().text = this.chapterResult.GetStarCurrentCount().ToString();
					this.totalStars.GetComponent<Text>().text = "/" + this.chapterResult.GetStarTotalCount().ToString();
				}
			}
			else
			{
				this.starsNotEnough.SetActive(true);
				
				this.starsNotEnough.transform.FindChild("Stars Count").GetComponent<Text>().text = this.chapter.starsToUnlock.ToString();

			}
	     }
		 else
		 {
			this.locked.SetActive(true);
		 }
		


	}
	
	public void OnPress()
	{

		AudioController.PlayTap();

		// Buy is started, but the method carries on and returns at the next check unless the
		// chapter is already marked available.
		if(this.chapter.type == Chapter.TYPE_PAID_DLC && !this.chapter.alreadyPaid)
		{
			this.chapter.Buy();
		}
		if(!this.avaliable)
		{
			return;
		}


		// Measured from where the press began: under 50 pixels counts as a tap, and anything
		// longer is a swipe that does nothing.
		dist = Vector2.Distance(this.startMousePosition,new Vector2(Input.mousePosition.x , Input.mousePosition.y) );

		// A tap on a chapter with exactly one available level starts that level directly, skipping
		// level select.
		if(dist < 50 && this.chapterResult != null && this.chapterResult.GetAvailableLevelsCount() == 1)
		{
			Level lvl = this.chapterResult.GetAnyAvailableLevel();
			if(lvl != null)
			{
				if(Game.instance.lifes > 0)
				{
					Game.instance.StartLevel(lvl.id);
				}
				else
				{
					MenuUI.showFrame(0);
				}
				return;
			}

		}
		
		if(dist < 50)
		{
			// Frame 2 is level select. It is activated before GameObject.Find, which only finds
			// active objects, and is then filled and scrolled to its first page.
			MenuUI.showFrame(2);
			
			GameObject levelSelect = GameObject.Find("Level Select");
			
			levelSelect.GetComponent<LevelSelect>().InitView(this.chapter);
			
			GameObject.Find("Level Select").GetComponent<SwipeSnap>().SwipeToSlide(0);
		}
		
	}
}
