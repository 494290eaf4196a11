/*
 * Checks saved game state through Game, Chapter, LevelResult, Register and PlayerPrefs: lives and
 * their refill countdown, merging of level results, chapter unlocking, persistence across a
 * restarted run, progress reset, the rate prompt, the physics pause and loading a level prefab.
 * NewGame begins a test with TestHost.StartGame, while NewRun restarts on the stored PlayerPrefs,
 * so a test writes state, calls NewRun and reads it back.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class GameCoreTests
{
	// A new run on the same PlayerPrefs file.
	static Game NewRun()
	{
		TestHost.Restart();
		return Game.instance;
	}

	static Game NewGame()
	{
		TestHost.StartGame();
		return Game.instance;
	}

	static void Save(Game game, int levelId, float time, bool star1, bool star2, bool star3)
	{
		game.SaveLevelResult(new LevelResult(levelId) { bestTime = time, star1 = star1, star2 = star2, star3 = star3 });
	}

	/// <summary>
	/// Stores the refill clock as GetTime minus the given seconds, so the next run sees that much
	/// time as having passed while the game was closed.
	/// </summary>
	static void SetLifesTime(Game game, long secondsAgo)
	{
		PlayerPrefs.SetString("lifes-time", ((long)game.GetTime() - secondsAgo).ToString());
		PlayerPrefs.Save();
	}

	[Fact]
	public void LivesAreLostAndComeBackWithCountdown()
	{
		Game game = NewGame();
		Assert.Equal(5, game.lifes);
		Assert.Equal("", game.GetLifeCountdown());
		game.lifes -= 2;
		Assert.Equal(3, game.lifes);
		// Losing 2 of 5 lives starts a 10:00 countdown; 09:59 is also accepted in case a second
		// ticks over.
		Assert.Contains(game.GetLifeCountdown(), new[] { "10:00", "09:59" });
		// 610 s passed with the game closed: one life back, 9:50 to the next
		SetLifesTime(game, 610);
		game = NewRun();
		Assert.Equal(4, game.lifes);
		Assert.Contains(game.GetLifeCountdown(), new[] { "09:50", "09:49" });
		// 6000 s is worth ten refills, yet lives stop at 5 and the countdown clears.
		SetLifesTime(game, 6000);
		game = NewRun();
		Assert.Equal(5, game.lifes);
		Assert.Equal("", game.GetLifeCountdown());
	}

	[Fact]
	public void SavedResultKeepsEarlierStarsAndBestTime()
	{
		Game game = NewGame();
		Assert.Null(game.GetLevelResult(2));
		Save(game, 2, 30, true, false, true);
		// Stars merge across saves and the best time keeps the lower value: 40 does not replace
		// 30, but 25 later does.
		Save(game, 2, 40, true, true, false);
		LevelResult result = game.GetLevelResult(2);
		Assert.True(result.star1 && result.star2 && result.star3);
		Assert.Equal(30f, result.bestTime);
		Save(game, 2, 25, true, false, false);
		Assert.Equal(25f, game.GetLevelResult(2).bestTime);
		// Repeated saves for level 2 still leave a single entry.
		Assert.Single(game.levelResults);
		Assert.Equal(3, game.GetStarCount());
		Assert.Equal(1, game.GetCupCount());
		LevelResult fresh = new LevelResult(3) { star2 = true };
		Assert.True(fresh.newStar2);
		Assert.False(fresh.newStar1);
		Assert.Equal("Mission 3", fresh.level.name);
	}

	[Fact]
	public void ChaptersOpenAlongTheChainAndByStars()
	{
		Game game = NewGame();
		Chapter chapter2 = Chapter.get(2), chapter3 = Chapter.get(3), chapter6 = Chapter.get(6);
		Assert.True(Chapter.get(1).avaliable);
		Assert.False(chapter2.avaliable);
		Assert.False(chapter2.hidden);
		Assert.True(chapter3.hidden);
		Assert.True(Chapter.get(4).hidden);
		// With nothing saved only chapter 1 is open; chapter 2 is locked but shown, while chapters
		// 3 and 4 are hidden.
		Assert.Equal(new[] { 1, 2 }, game.GetCampaignChapters().ConvertAll(chapter => chapter.id));
		Assert.Equal(new[] { 5, 6 }, game.GetChaptersDLC().ConvertAll(chapter => chapter.id));
		Assert.Equal(new[] { 1, 15, 16 }, game.GetAvaliableLevelIds());
		Assert.Equal(10, game.GetChapterLevels(1).Count);
		Assert.False(chapter6.avaliable);

		for (int id = 1; id <= 12; id++)
			Save(game, id, 10, true, false, false);
		Assert.True(chapter2.avaliable);
		// 12 stars: chapter 3 is next in the chain but needs 30
		Assert.True(chapter3.avaliableBySequence);
		Assert.False(chapter3.starsEnough);
		Assert.False(chapter3.avaliable);
		Assert.False(chapter3.hidden);
		ChapterResult result = game.GetChapterResult(1);
		Assert.Equal(10, result.GetStarCurrentCount());
		Assert.Equal(30, result.GetStarTotalCount());
		// Ten chapter 1 levels with one star each give 10 of its 30 stars, shown as 33 percent.
		Assert.Equal(33, result.GetPercentProgress());
		Assert.Equal(10, result.GetAvailableLevelsCount());
		Assert.Equal(13, game.GetChapterResult(3).GetAnyAvailableLevel().id);

		for (int id = 1; id <= 10; id++)
			Save(game, id, 10, true, true, true);
		// Three stars on levels 1 to 10 plus one each on levels 11 and 12 make 32 stars, past the
		// 30 chapter 3 needs.
		Assert.True(chapter3.avaliable);
		Assert.True(Chapter.get(4).hidden);
		// A stored purchase key alone is enough to open chapter 6.
		PlayerPrefs.SetInt("purchase-chapter_6", 1);
		Assert.True(chapter6.avaliable);

		// Campaign chapters sort first, whatever the order of a DLC chapter.
		Host.RegisterAsset("json/chapters", new TextAsset("{\"RECORDS\":[{\"id\":5,\"type\":\"free-dlc\",\"order\":0}," +
			"{\"id\":1,\"type\":\"campaign\",\"order\":5},{\"id\":2,\"type\":\"campaign\",\"previous_chapter_id\":1,\"order\":6}]}"));
		// Chapter.init runs again so the array is rebuilt from the newly registered json/chapters
		// asset.
		Chapter.init();
		Assert.Equal(new[] { 1, 2, 5 }, Chapter.array.ConvertAll(chapter => chapter.id));
	}

	[Fact]
	public void ProgressLivesAndRegisterComeBackInANewRun()
	{
		Game game = NewGame();
		int unique = Game.GetStaticUniqueInt();
		Save(game, 1, 12.5f, true, true, false);
		game.lifes -= 1;
		Register.IncreaseIterator("ads_saw");
		Register.IncreaseIterator("ads_saw");
		Register.SetValue("custom_flag_id", 2.5f);
		UnityPurchasing.MarkPaid("chapter_6");
		Chapter.get(6).Buy();

		// The unique number, the life lost, the register counts and the paid chapter must all
		// survive the restart.
		game = NewRun();
		LevelResult result = game.GetLevelResult(1);
		Assert.Equal(12.5f, result.bestTime);
		Assert.True(result.star2);
		Assert.False(result.star3);
		Assert.Equal(4, game.lifes);
		Assert.Equal(2, Register.GetNumber("ads_saw"));
		Assert.Equal(2.5f, Register.GetNumber("custom_flag_id"));
		Assert.Equal(0, Register.GetNumber("never_set"));
		Assert.Equal(2, Register.GenerateJson()["ads_saw"].AsInt);
		Assert.Equal(unique, Game.GetStaticUniqueInt());
		Assert.True(game.CheckPurchase("chapter_6"));
	}

	[Fact]
	public void ClearProgressEmptiesResultsAndRefillsLives()
	{
		Game game = NewGame();
		Save(game, 1, 10, true, true, true);
		game.lifes = 1;
		game.ClearProgress();
		Assert.Empty(game.levelResults);
		Assert.Equal(5, game.lifes);
		// The cleared results and refilled lives must also be what the next run reads back.
		game = NewRun();
		Assert.Empty(game.levelResults);
		Assert.Equal(5, game.lifes);
	}

	[Fact]
	public void RateDialogOpensOnceEnoughStars()
	{
		Game game = NewGame();
		int opened = Host.openedUrls.Count;
		Game.ShowRateDialogIfNeed();
		Assert.Equal(opened, Host.openedUrls.Count);
		for (int id = 1; id <= 4; id++)
			Save(game, id, 10, true, true, true);
		Game.ShowRateDialogIfNeed();
		Game.ShowRateDialogIfNeed();
		// Twelve stars from four perfect levels open the store page once; the second call opens
		// nothing more.
		Assert.Equal(opened + 1, Host.openedUrls.Count);
		Assert.Equal("market://details?id=" + Application.identifier, Host.openedUrls[opened]);
	}

	[Fact]
	public void PauseFreezesPhysicsAndLevelSceneGetsItsPrefab()
	{
		Game game = NewGame();
		GameObject body = new GameObject("Body");
		Rigidbody2D rigidbody = body.AddComponent<Rigidbody2D>();
		body.AddComponent<PhysicsPauseSensitive>();
		Host.Frame();
		rigidbody.velocity = new Vector2(0, 3);
		Game.paused = true;
		// Pausing makes the body kinematic, and unpausing gives back the velocity of 3 it had.
		Assert.True(rigidbody.isKinematic);
		Game.paused = false;
		Assert.False(rigidbody.isKinematic);
		Assert.Equal(3f, rigidbody.velocity.y);

		GameObject level = null;
		// The level object is built as an asset and registered under levels/level_4, so loading
		// the Game scene with level 4 current must clone it in.
		Host.BuildAssets(() => level = new GameObject("Level_4"));
		Host.RegisterAsset("levels/level_4", level);
		Host.RegisterScene("Game", () => { });
		Game.currentLevel = Level.get(4);
		Host.LoadScene("Game");
		Assert.NotNull(GameObject.Find("Level_4(Clone)"));
	}
}
