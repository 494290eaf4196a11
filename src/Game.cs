using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The one object kept across scenes: data, progress, lives and the server requests.
/// </summary>
public class Game : MonoBehaviour {

	public static Game instance;
	public static bool inited = false;
	public static Level currentLevel;

	public string apiUrl = "";

	public List<LevelResult> levelResults = new List<LevelResult>();

	private static bool pausedValue = false;
	private static PhysicsPauseSensitive[] pausedObjects = new PhysicsPauseSensitive[0];
	private static JSONArray values;
	private static HttpClient httpClient = new HttpClient();

	private int lifesCount;
	// Wall clock second from which the next life is counted.
	private long lifesTime;

	/// <summary>
	/// Pausing freezes the PhysicsPauseSensitive objects found then; resuming frees the same ones.
	/// </summary>
	public static bool paused
	{
		get {
			return pausedValue;
		}
		set {
			if (value == pausedValue)
				return;
			pausedValue = value;
			if (value)
				pausedObjects = Object.FindObjectsOfType<PhysicsPauseSensitive>();
			foreach (PhysicsPauseSensitive item in pausedObjects)
			{
				if (item == null)
					continue;
				if (value)
					item.OnPauseGame();
				else
					item.OnResumeGame();
			}
		}
	}

	void Awake () {
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		inited = true;
		DontDestroyOnLoad(gameObject);

		Level.init();
		Chapter.init();
		Level.PostInit();

		JSONArray progress = JSON.Parse(PlayerPrefs.GetString("progress", "[]")).AsArray;
		for (int i = 0; i < progress.Count; i++)
		{
			LevelResult result = new LevelResult(progress[i]["levelId"].AsInt);
			result.bestTime = progress[i]["bestTime"].AsFloat;
			result.star1 = progress[i]["star1"].AsInt == 1;
			result.star2 = progress[i]["star2"].AsInt == 1;
			result.star3 = progress[i]["star3"].AsInt == 1;
			levelResults.Add(result);
		}
		lifesCount = PlayerPrefs.GetInt("lifes", GetIntValue("max-lifes"));
		lifesTime = long.Parse(PlayerPrefs.GetString("lifes-time", "0"));

		FeedbackStatistics.GetInstance().SendReport();
	}

	void OnLevelWasLoaded (int level) {
		if (Application.loadedLevelName == "Game" && currentLevel != null)
			Instantiate(Resources.Load(currentLevel.prefabPath));
	}

	public static int GetIntValue(string key)
	{
		if (values == null)
		{
			TextAsset txt = Resources.Load("json/values", typeof(TextAsset)) as TextAsset;
			values = JSON.Parse(txt.text)["RECORDS"].AsArray;
		}
		for (int i = 0; i < values.Count; i++)
		{
			if (values[i]["key"].Value == key)
				return values[i]["value"].AsInt;
		}
		return 0;
	}

	/// <summary>
	/// A random number made on the first call and kept in PlayerPrefs.
	/// </summary>
	public static int GetStaticUniqueInt()
	{
		if (!PlayerPrefs.HasKey("static-unique-int"))
		{
			PlayerPrefs.SetInt("static-unique-int", Random.Range(1, int.MaxValue));
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetInt("static-unique-int");
	}

	/// <summary>
	/// Posts json to apiUrl/method and hands the parsed answer to callback. A failed request is
	/// logged and the callback is not called.
	/// </summary>
	public static void SendApiRequest(string method, string json, System.Action<JSONNode> callback)
	{
		instance.StartCoroutine(instance.ApiRequest(method, json, callback));
	}

	IEnumerator ApiRequest(string method, string json, System.Action<JSONNode> callback)
	{
		if (string.IsNullOrEmpty(apiUrl))
		{
			Debug.LogWarning("API request " + method + " not sent: no apiUrl");
			yield break;
		}
		Task<HttpResponseMessage> task = httpClient.PostAsync(apiUrl + "/" + method, new StringContent(json, Encoding.UTF8, "application/json"));
		while (!task.IsCompleted)
			yield return null;

		if (task.Status != TaskStatus.RanToCompletion || !task.Result.IsSuccessStatusCode)
		{
			Debug.LogWarning("API request " + method + " failed: " + (task.Exception != null ? task.Exception.GetBaseException().Message : task.Result.StatusCode.ToString()));
			yield break;
		}
		callback(JSON.Parse(task.Result.Content.ReadAsStringAsync().Result));
	}

	/// <summary>
	/// Opens the store's rate page once, when the player first has rate-stars stars.
	/// </summary>
	public static void ShowRateDialogIfNeed()
	{
		if (Register.GetNumber("rate_dialog_shown") == 0 && instance.GetStarCount() >= GetIntValue("rate-stars"))
		{
			Register.SetValue("rate_dialog_shown", 1);
			Application.OpenURL("market://details?id=" + Application.identifier);
		}
	}

	/// <summary>
	/// Below max-lifes one life comes back every life-wait-seconds of wall clock time.
	/// </summary>
	public int lifes
	{
		get {
			RegenerateLifes();
			return lifesCount;
		}
		set {
			RegenerateLifes();
			lifesCount = value;
			SaveLifes();
		}
	}

	private void RegenerateLifes()
	{
		long now = (long)GetTime();
		int max = GetIntValue("max-lifes");
		if (lifesCount >= max)
		{
			lifesTime = now;
			return;
		}
		long wait = GetIntValue("life-wait-seconds");
		long count = (now - lifesTime) / wait;
		if (count > 0)
		{
			lifesCount = (int)System.Math.Min(max, lifesCount + count);
			lifesTime += count * wait;
			SaveLifes();
		}
	}

	private void SaveLifes()
	{
		PlayerPrefs.SetInt("lifes", lifesCount);
		PlayerPrefs.SetString("lifes-time", lifesTime.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// "mm:ss" to the next life, empty at or above max-lifes.
	/// </summary>
	public string GetLifeCountdown()
	{
		if (lifes >= GetIntValue("max-lifes"))
			return string.Empty;
		long seconds = lifesTime + GetIntValue("life-wait-seconds") - (long)GetTime();
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	public LevelResult GetLevelResult(int levelId)
	{
		foreach (LevelResult result in levelResults)
		{
			if (result.levelId == levelId)
				return result;
		}
		return null;
	}

	/// <summary>
	/// Stars earned before and the best (lowest) time are kept. The star and cup totals then go to
	/// Google Play Games.
	/// </summary>
	public void SaveLevelResult(LevelResult result)
	{
		LevelResult previous = GetLevelResult(result.levelId);
		if (previous == null)
		{
			levelResults.Add(result);
		}
		else
		{
			previous.star1 = previous.star1 || result.star1;
			previous.star2 = previous.star2 || result.star2;
			previous.star3 = previous.star3 || result.star3;
			previous.bestTime = Mathf.Min(previous.bestTime, result.bestTime);
		}
		SaveProgress();

		if (PlayGamesController.instance != null)
		{
			int stars = GetStarCount();
			int cups = GetCupCount();
			ReportAchievementIfReached(stars, 30, GooglePlayIds.achievement_collect_30_stars);
			ReportAchievementIfReached(stars, 100, GooglePlayIds.achievement_collect_100_stars);
			ReportAchievementIfReached(stars, 250, GooglePlayIds.achievement_collect_250_stars);
			ReportAchievementIfReached(cups, 5, GooglePlayIds.achievement_collect_5_cups);
			ReportAchievementIfReached(cups, 20, GooglePlayIds.achievement_collect_20_cups);
			ReportAchievementIfReached(cups, 50, GooglePlayIds.achievement_collect_50_cups);
			PlayGamesController.instance.ReportScore(GooglePlayIds.leaderboard_total_stars_collected, stars);
		}
	}

	private void ReportAchievementIfReached(int count, int needed, string achievementId)
	{
		if (count >= needed)
			PlayGamesController.instance.ReportAchievement(achievementId, 100);
	}

	private void SaveProgress()
	{
		PlayerPrefs.SetString("progress", GenerateProgressJson().ToString());
		PlayerPrefs.Save();
	}

	public ChapterResult GetChapterResult(int chapterId)
	{
		return new ChapterResult(chapterId);
	}

	public int GetStarCount()
	{
		int count = 0;
		foreach (LevelResult result in levelResults)
			count += result.GetStarCount();
		return count;
	}

	/// <summary>
	/// A cup is a level with all three stars.
	/// </summary>
	public int GetCupCount()
	{
		int count = 0;
		foreach (LevelResult result in levelResults)
		{
			if (result.star1 && result.star2 && result.star3)
				count++;
		}
		return count;
	}

	/// <summary>
	/// Seconds of the wall clock (Unix time).
	/// </summary>
	public double GetTime()
	{
		return (System.DateTime.UtcNow - System.DateTime.UnixEpoch).TotalSeconds;
	}

	public JSONNode GenerateProgressJson()
	{
		JSONArray json = new JSONArray();
		foreach (LevelResult result in levelResults)
		{
			json.Add(new JSONClass() {
				{ "levelId", new JSONData(result.levelId) },
				{ "bestTime", new JSONData(result.bestTime) },
				{ "star1", new JSONData(result.star1 ? 1 : 0) },
				{ "star2", new JSONData(result.star2 ? 1 : 0) },
				{ "star3", new JSONData(result.star3 ? 1 : 0) },
			});
		}
		return json;
	}

	/// <summary>
	/// InAppPurchasing stores a confirmed purchase as "purchase-" + productId = 1.
	/// </summary>
	public bool CheckPurchase(string productId)
	{
		return PlayerPrefs.GetInt("purchase-" + productId) == 1;
	}

	public void ClearProgress()
	{
		levelResults.Clear();
		SaveProgress();
		lifes = GetIntValue("max-lifes");
	}

	public List<Chapter> GetCampaignChapters()
	{
		return Chapter.array.FindAll(chapter => chapter.type == Chapter.TYPE_CAMPAIGN && !chapter.hidden);
	}

	public List<Chapter> GetChaptersDLC()
	{
		return Chapter.array.FindAll(chapter => chapter.type != Chapter.TYPE_CAMPAIGN && !chapter.hidden);
	}

	public List<Level> GetChapterLevels(int chapterId)
	{
		return Chapter.get(chapterId).levels;
	}

	/// <summary>
	/// A level is available when it has no previous level or the previous one has a result.
	/// </summary>
	public List<int> GetAvaliableLevelIds()
	{
		List<int> ids = new List<int>();
		foreach (Level level in Level.array)
		{
			if (level.previous == null || GetLevelResult(level.previous.id) != null)
				ids.Add(level.id);
		}
		return ids;
	}

	public void StartLevel(int levelId)
	{
		currentLevel = Level.get(levelId);
		SceneTransition.StartScene("Game");
	}

	public void RestartLevel()
	{
		StartLevel(currentLevel.id);
	}
}
