/*
 * Refreshes lives, life countdown, stars and cups on the main menu every frame, and swaps the play
 * buttons for the watch-ad and premium buttons when lives run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuMainStats : MonoBehaviour {

	public GameObject lifes;
	public GameObject lifesCountdown;
	
	public GameObject stars;
	public GameObject cups;

	public GameObject playButton;
	public GameObject watchButton;
	public GameObject premiumButton;
	public GameObject freePlaceButton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		lifes.GetComponent<Text>().text = Game.instance.lifes.ToString();
		lifesCountdown.GetComponent<Text>().text = Game.instance.GetLifeCountdown();

		stars.GetComponent<Text>().text = Game.instance.GetStarCount().ToString();
		cups.GetComponent<Text>().text = Game.instance.GetCupCount().ToString();

		// Buttons change only on a transition, checked through playButton's own active state; a
		// negative life count leaves them as they are.
		if(Game.instance.lifes > 0)
		{
			if(!this.playButton.activeSelf)
			{
				this.playButton.SetActive(true);
				this.freePlaceButton.SetActive(true);

				this.watchButton.SetActive(false);
				this.premiumButton.SetActive(false);


			}
		}
		else if(Game.instance.lifes == 0)
		{
			if(playButton.activeSelf)
			{
				this.playButton.SetActive(false);
				this.freePlaceButton.SetActive(false);
				
				this.watchButton.SetActive(true);
				this.premiumButton.SetActive(true);
				
			}
		}


	}


}
