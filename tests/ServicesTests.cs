/*
 * Exercises the game's ad, purchase, Play Games, notification and statistics-report paths. Each
 * test first starts a game; the last one also creates its own GameServer beforehand. Outcomes are
 * then checked through lives, Time.timeScale, Register counters, the recorded achievements and
 * scores, pending notifications or the server's logged requests. FramesWhile pumps frames for the
 * tests that wait on work completing later.
 */
using System;
using System.Linq;
using System.Threading;
using Example;
using GooglePlayGames;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// The condition is checked before each frame, so at most tries frames run. The 10 ms sleep
	/// gives time to work outside the frame loop, making 1000 tries roughly ten seconds at least.
	/// </summary>
	static void FramesWhile(Func<bool> condition, int tries)
	{
		for (int i = 0; i < tries && condition(); i++)
		{
			Host.Frame();
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void WatchedAdOnMenuGivesLivesWhileTimeStandsStill()
	{
		TestHost.StartGame();
		Game.instance.lifes = 0;
		Host.Frame();
		Assert.Contains("clicked WatchAdButton", TestHost.Run("click WatchAdButton OnStartShow"));
		Assert.True(Advertisement.isShowing);
		// While the ad shows, time is stopped and no lives are given yet; two frames later the
		// scale is back and the lives are granted.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, Game.instance.lifes);
		Host.Frames(2);
		Assert.False(Advertisement.isShowing);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Game.GetIntValue("ad-lifes-count"), Game.instance.lifes);
		Assert.Equal(1, Register.GetNumber("ads_saw"));
		Assert.Equal(1, Register.GetNumber("show_ads"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "ads_skiped")]
	[InlineData(ShowResult.Failed, "ads_failed")]
	public void SkippedOrFailedAdIsCountedWithoutLives(ShowResult result, string counter)
	{
		TestHost.StartGame();
		Game.instance.lifes = 0;
		// A scale of 0.5 shows that the earlier scale is put back after the ad, not reset to 1.
		Time.timeScale = 0.5f;
		Advertisement.nextResult = result;
		AdController.ShowAdNow(AdController.BONUS_TYPE_LIFES);
		Assert.Equal(0f, Time.timeScale);
		Host.Frames(2);
		Assert.Equal(0, Game.instance.lifes);
		Assert.Equal(1, Register.GetNumber(counter));
		Assert.Equal(0, Register.GetNumber("ads_saw"));
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void RefusedPurchaseKeepsChapterLocked()
	{
		TestHost.StartGame();
		Game.instance.lifes = 0;
		Host.Frame();
		Assert.Contains("purchase premium_access: refused", TestHost.Run("click BuyPremiumButton OnPress"));
		// Without a paid mark, Buy leaves both the premium and the chapter purchase unchecked.
		Chapter.get(6).Buy();
		Assert.False(Game.instance.CheckPurchase("premium_access"));
		Assert.False(Game.instance.CheckPurchase("chapter_6"));
		Assert.False(Chapter.get(6).avaliable);
	}

	[Fact]
	public void PaidPurchaseOpensChapter()
	{
		TestHost.StartGame();
		Assert.False(Chapter.get(6).avaliable);
		// Marking the product paid before Buy makes the purchase succeed and opens the chapter.
		UnityPurchasing.MarkPaid("chapter_6");
		Chapter.get(6).Buy();
		Assert.True(Game.instance.CheckPurchase("chapter_6"));
		Assert.True(Chapter.get(6).avaliable);
	}

	[Fact]
	public void PlayGamesSignInAndReportsKept()
	{
		TestHost.StartGame();
		PlayGamesPlatform gpg = PlayGamesPlatform.Instance;
		// Both dictionaries are cleared so reports from earlier tests don't count.
		gpg.achievements.Clear();
		gpg.scores.Clear();
		TestHost.Run("scene Test", "click TestHandlers Click1");
		Assert.True(Social.localUser.authenticated);
		string output = TestHost.Run("click TestHandlers Click4", "click TestHandlers Click5", "click TestHandlers Click2", "click TestHandlers Click3");
		Assert.Equal(100, gpg.achievements["ACHIEVEMENT_ID_PLACEHOLDER"]);
		Assert.Equal(14, gpg.scores["LEADERBOARD_ID_PLACEHOLDER"]);
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER 100%", output);
		Assert.Contains("Player stats: Success", output);
		// Ten levels at three stars give 30 stars, matching the 30-star achievement and the
		// leaderboard total.
		TestHost.Pass(3, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10);
		Assert.Equal(100, gpg.achievements[GooglePlayIds.achievement_collect_30_stars]);
		Assert.Equal(100, gpg.achievements[GooglePlayIds.achievement_collect_5_cups]);
		Assert.False(gpg.achievements.ContainsKey(GooglePlayIds.achievement_collect_20_cups));
		Assert.Equal(30, gpg.scores[GooglePlayIds.leaderboard_total_stars_collected]);
		TestHost.Run("click TestHandlers Click6");
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void PlayReschedulesInviteNotification()
	{
		TestHost.StartGame();
		// Clearing first lets Assert.Single see only the rescheduled invite.
		LocalNotification.pending.Clear();
		TestHost.Run("click PlayButton onClick");
		NotificationSystem.ReschedulePermanentInvite();
		LocalNotification invite = Assert.Single(LocalNotification.pending);
		Assert.Equal(Lang.get("notification-invite-title"), invite.title);
		Assert.Equal(Lang.get("notification-invite-text"), invite.text);
		Assert.NotEqual("", invite.text);
		int delay = Game.GetIntValue("invite-notification-delay");
		// The fire time lies at most the configured delay ahead, with up to a minute allowed for
		// time passing before the check.
		Assert.InRange((invite.fireTime - DateTime.Now).TotalSeconds, delay - 60, delay);
	}

	[Fact]
	public void StatisticsReportReachesServer()
	{
		// Counting requests before the start lets Skip ignore reports sent by earlier tests; no
		// server yet means none.
		int before = Program.server == null ? 0 : Program.server.requests.Count;
		TestHost.StartGame();
		FramesWhile(() => Register.GetNumber("last_report_send_time") == 0, 1000);
		JSONNode report = null;
		// The request list is locked while it is read, so it can't change mid-query.
		lock (Program.server.requests)
			report = JSON.Parse(Program.server.requests.Skip(before).Last(r => r.method == "save-statistics-report").body);
		Assert.Equal(Game.GetIntValue("max-lifes"), report["maxLifes"].AsInt);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, report["deviceUniqueIdentifier"].Value);
		Assert.InRange(Register.GetNumber("last_report_send_time"), Game.instance.GetTime() - 600, Game.instance.GetTime() + 600);
	}

	[Fact]
	public void ServerNotAnsweringCallsNothingBack()
	{
		GameServer server = new GameServer();
		// Starting and stopping the server leaves its Url with nothing listening, so the callback
		// must not run within 100 frames.
		server.Start();
		server.Stop();
		TestHost.StartGame();
		Game.instance.apiUrl = server.Url;
		bool called = false;
		Game.SendApiRequest("save-statistics-report", "{}", response => called = true);
		FramesWhile(() => true, 100);
		Assert.False(called);
	}
}
