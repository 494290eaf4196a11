/*
 * Shows one level button in level select and starts that level on a tap. InitLevel picks one of
 * three looks: new, locked, or played with three stars. Update records where each press began so
 * that OnPress can reject swipes.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelButtonController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public GameObject label;
	public GameObject statusStars;
	public GameObject statusNew;
	public GameObject statusLock;

	public GameObject stars;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	Level level;
	Vector2 startMousePosition;
	
	public GameObject tapMarker;

	private LevelResult result;

	
	private bool isAvailable;
	private bool isNew;


	/// <summary>
	/// Input is read globally, so every button records the same press position.
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.OnDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				this.OnDown(touch.position);
			}
			
		}
	}
	
	void OnDown(Vector2 pos )
	{
		this.startMousePosition = pos;


	}
	
	public void InitLevel(Level level,bool available)
	{
		this.level = level;
		
		this.label.GetComponent<Text>().text = level.orderNumber.ToString();
		

		this.result = Game.instance.GetLevelResult(level.id);
		

		this.isAvailable = available;
		// New means unlocked but with no saved result yet.
		this.isNew = available && this.result == null;


		if(this.isNew)
		{

			stars.SetActive(false);
			this.statusLock.SetActive(false);

			this.statusNew.SetActive(true);

		}
		else if(!this.isAvailable)
		{
			stars.SetActive(false);
			this.statusLock.SetActive(true);
			this.statusNew.SetActive(false);

			// Locked levels dim their number to 20% opacity, and played levels reset it to full.
			this.label.GetComponent<Text>().color = new Color(1,1,1,0.2f);

			
		}
		else
		{

			stars.SetActive(true);
			this.statusLock.SetActive(false);
			this.statusNew.SetActive(false);
			this.label.GetComponent<Text>().color = new Color(1,1,1,1);

			if(this.result != null)
			{
				this.SetStar1(this.result.star1);
				this.SetStar2(this.result.star2);
				this.SetStar3(this.result.star3);
			}
			else
			{
				this.SetStar1(false);
				this.SetStar2(false);
				this.SetStar3(false);
				
			}
			
		}
		

	}
	public void SetStar1(bool value)
	{

		// Earned stars are opaque and missing ones are at 10% opacity; SetStar2 and SetStar3
		// follow the same rule.
		this.star1.GetComponent<Image>().color = new Color(1,1,1, value ? 1: 0.1f );
	}
	public void SetStar2(bool value)
	{
		this.star2.GetComponent<Image>().color = new Color(1,1,1, value ? 1: 0.1f );

	}
	public void SetStar3(bool value)
	{
		this.star3.GetComponent<Image>().color = new Color(1,1,1, value ? 1: 0.1f );

	}
	
	public void OnPress()
	{
		
		// Locked buttons ignore presses, without playing the tap sound.
		if(!isAvailable)
		{
			return;
		}
		
		AudioController.PlayTap();
		
		float dist = Vector2.Distance(this.startMousePosition,new Vector2(Input.mousePosition.x , Input.mousePosition.y) );
		
		// A move under 50 pixels since the press counts as a tap; longer moves are swipes and do
		// nothing.
		if(dist < 50)
		{

			if(level.exists)
			{

				// With no lives left, the menu returns to the main frame instead of starting the
				// level.
				if(Game.instance.lifes > 0)
				{
					Game.instance.StartLevel(level.id);
		
					
					this.tapMarker.GetComponent<TapMarker>().BlinkOnce();
				}
				else
				{
					MenuUI.showFrame(0);
				}
			
			}
			else
			{
				
				// A level marked as not existing only logs an error.
				Debug.LogError("Level #" + level.id + " doesn't exists." );
			}
		}
		
	}
}
