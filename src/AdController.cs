using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded-ad entry point. The chosen bonus is stored until the result callback arrives, so only
/// the most recent ShowAd request is rewarded.
/// </summary>
public class AdController : MonoBehaviour {
	public bool enableTestMode;
	public string androidGameId = "YOUR_ANDROID_GAME_ID";
	public string iOSGameId = "YOUR_IOS_GAME_ID";

	public static string BONUS_TYPE_LIFES = "lifes";
	public static string BONUS_TYPE_EXTRA_LIFE = "rollback";

	private string bonusType = string.Empty;

	void Awake () {
		string gameId = androidGameId;

		// Determine the platform-specific Game ID:
		if (Application.platform == RuntimePlatform.Android) {
			gameId = androidGameId;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			gameId = iOSGameId;
		}

		// Initialize the Ads service:
		if (Advertisement.isSupported) {
			Advertisement.Initialize (gameId, enableTestMode);
		}
	}

	// Show the rewarded Ad, passing AdCallbackHandler as a callback:
	public void ShowAd (string bonusType, string zone = "") {
		this.bonusType = bonusType;

		// An empty zone is passed on as null rather than as an empty placement id.
		if (zone == string.Empty) {
			zone = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackHandler;

		// If no ad is ready, nothing is shown and the callback never runs, so no bonus is granted.
		if (Advertisement.IsReady (zone)) {
			Advertisement.Show (zone, options);
			StartCoroutine (WaitForAd ());
		}
	}

	/// <summary>
	/// Freezes game time while an ad is showing, then restores the previous time scale rather than
	/// forcing 1, unless the reward set one of its own (the rollback's slow motion).
	/// </summary>
	IEnumerator WaitForAd () {
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing) {
			yield return null;
		}

		if (Time.timeScale == 0f)
			Time.timeScale = currentTimeScale;
	}

	void Update () {
	}

	void AdCallbackHandler (ShowResult result) {
		switch (result) {
			case ShowResult.Finished:
				if (bonusType == BONUS_TYPE_LIFES) {
					Game.instance.lifes += Game.GetIntValue("ad-lifes-count");
				} else if (bonusType == BONUS_TYPE_EXTRA_LIFE) {
					// The rollback bonus adds one life before rolling the level back.
					Game.instance.lifes += 1;
					LevelController.GetInstance().Rollback();
				}

				Register.IncreaseIterator("ads_saw");
				break;
			case ShowResult.Skipped:
				Register.IncreaseIterator("ads_skiped");
				break;
			case ShowResult.Failed:
				Register.IncreaseIterator("ads_failed");
				break;
		}
	}

	/// <summary>
	/// Needs a scene object named exactly "AdController" with this component. "show_ads" is counted
	/// even when no ad was ready.
	/// </summary>
	public static void ShowAdNow (string bonusType) {
		GameObject adControllerObject = GameObject.Find("AdController");

		var adController = adControllerObject.GetComponent<AdController>();
		adController.ShowAd(bonusType);

		Register.IncreaseIterator("show_ads");
	}
}
