/*
 * Wraps Google Play Games sign-in, achievements, scores and player stats behind a scene singleton.
 * Awake activates the platform as Unity's Social backend, so the Social calls below go through it,
 * and each callback only logs its result.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayGamesController : MonoBehaviour {

	public static PlayGamesController instance;

	void Awake () {
		instance = this;
		PlayGamesPlatform.Activate();
	}

	public void SignIn () {
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("Sign in: " + success);
		});
	}

	public void SignOut () {
		PlayGamesPlatform.Instance.SignOut();
	}

	public void ShowAchievementsUI () {
		Social.ShowAchievementsUI();
	}

	public void GetStats () {
		PlayGamesPlatform.Instance.GetPlayerStats((CommonStatusCodes result, PlayerStats stats) => {
			Debug.Log("Player stats: " + result + ", sessions " + stats.NumberOfSessions);
		});
	}

	public void ReportAchievement (string id, double progress) {
		Social.ReportProgress(id, progress, (bool success) => {
			Debug.Log("Achievement " + id + " reported: " + success);
		});
	}

	public void ReportScore (string leaderboardId, long score) {
		// Unity's Social.ReportScore takes the score before the board id.
		Social.ReportScore(score, leaderboardId, (bool success) => {
			Debug.Log("Score " + score + " reported: " + success);
		});
	}
}
