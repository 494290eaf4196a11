/*
 * Holds button handlers that each forward one call to PlayGamesController.instance. They sign in,
 * show the achievements screen, read stats, report an achievement at 100, report a score of 14,
 * and sign out.
 */
using UnityEngine;

public class TestHandlers : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Click1(){
		PlayGamesController.instance.SignIn();
	}
	public void Click2(){
		PlayGamesController.instance.ShowAchievementsUI();
	}
	public void Click3(){
		PlayGamesController.instance.GetStats();
	}
	public void Click4(){
		PlayGamesController.instance.ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100);
	}
	public void Click5(){
		PlayGamesController.instance.ReportScore("LEADERBOARD_ID_PLACEHOLDER", 14);
	}
	public void Click6(){
		PlayGamesController.instance.SignOut();
	}
}
