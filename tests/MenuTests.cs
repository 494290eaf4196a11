/*
 * Drives the example's menu screens through text commands and checks what the scene then shows.
 * xUnit builds a new instance for each test, so the constructor gives every test a fresh game with
 * empty progress. Tests seed progress with TestHost.Pass, act through TestHost.Run (clicks, key
 * presses, mouse and touch input, frames), and then look up scene objects by name. The three
 * helpers read label texts, chapter cards and child visibility, and they throw if the named object
 * is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's screens, played through the example's Menu scene.
public class MenuTests
{
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so reading a label that is
	/// not shown throws instead of returning empty text.
	/// </summary>
	static string Text(string name) { return TestHost.Find(name).GetComponent<Text>().text; }

	/// <summary>
	/// Cards are read by child index, so their order in the list is what the assertions rely on.
	/// </summary>
	static GameObject Card(int n) { return TestHost.Find("Chapter List").transform.GetChild(n).gameObject; }

	/// <summary>
	/// activeSelf reads only the child's own flag, whatever its parents' state.
	/// </summary>
	static bool Shown(GameObject parent, string child) { return parent.transform.Find(child).gameObject.activeSelf; }

	public MenuTests() { TestHost.StartGame(); }

	[Fact]
	public void StartMakesTheOneGameWithItsDataAndMenuMusic()
	{
		Assert.Single(Object.FindObjectsOfType<Game>());
		Assert.Equal(17, Level.array.Count);
		Assert.Equal(6, Chapter.array.Count);
		Assert.Same(Resources.Load("music/main"), AudioController.instance.music.clip);
		// Reloading the Menu scene must not add a second Game; the count checked after it stays at
		// one.
		TestHost.Run("scene Menu", "frames 2");
		Assert.Single(Object.FindObjectsOfType<Game>());
	}

	[Fact]
	public void StatsAndButtonsSwitchWithLives()
	{
		// With level 1 saved at three stars, the menu is expected to show 3 stars and 1 cup. A
		// frame runs before the texts are read.
		TestHost.Pass(3, 1);
		Host.Frame();
		Assert.Equal("5", Text("Lifes"));
		Assert.Equal("3", Text("Stars"));
		Assert.Equal("1", Text("Cups"));
		Assert.Null(TestHost.Find("WatchAdButton"));
		// One onClick2 click takes a life (5 to 4 in the next test), so five clicks bring a fresh
		// game's 5 lives to 0.
		for (int i = 0; i < 5; i++) TestHost.Run("click CloseButton onClick2");
		TestHost.Run("frames 2");
		Assert.Null(TestHost.Find("PlayButton"));
		Assert.Null(TestHost.Find("FreePlaceButton"));
		Assert.NotNull(TestHost.Find("BuyPremiumButton"));
		// At zero lives the play buttons are removed and the premium and ad buttons appear, the ad
		// one labelled +3.
		Assert.Equal("+3", TestHost.Find("WatchAdButton").transform.Find("Label").GetComponent<Text>().text);
		TestHost.Run("click CloseButton onClick3", "frames 1");
		Assert.NotNull(TestHost.Find("PlayButton"));
		Assert.Null(TestHost.Find("WatchAdButton"));
	}

	[Fact]
	public void DebugButtonsAndCountdown()
	{
		TestHost.Run("click CloseButton onClick2", "frames 1");
		Assert.Equal("4", Text("Lifes"));
		// The pattern accepts 10:00 or 09:59/09:58, because a second or two can pass between
		// losing the life and reading the countdown.
		Assert.Matches("^(10:00|09:5[89])$", Text("Lifes Countdown"));
		TestHost.Pass(2, 1);
		// onClick1 is expected to restore 5 lives, clear the countdown and show 0 stars, even
		// though level 1 was just saved with two.
		TestHost.Run("click CloseButton onClick1", "frames 1");
		Assert.Equal("5", Text("Lifes"));
		Assert.Equal("", Text("Lifes Countdown"));
		Assert.Equal("0", Text("Stars"));
		Assert.Contains("[application] quit", TestHost.Run("click CloseButton onClick"));
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void ChapterListStatesSwitchAndBack()
	{
		// Run returns the captured console output, so the notification line printed while opening
		// the chapter list can be checked.
		Assert.Contains("[notifications] scheduled", TestHost.Run("click PlayButton onClick", "frames 2"));
		GameObject first = Card(0), second = Card(1);
		Assert.Equal(2, TestHost.Find("Chapter List").transform.childCount);
		Assert.True(Shown(first, "New"));
		Assert.True(Shown(second, "Locked"));

		// Twelve one-star results; after two branch switches the list holds three cards, the third
		// asking for 30 stars.
		TestHost.Pass(1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12);
		TestHost.Run("click SwitchBranchButton OnClick", "click SwitchBranchButton OnClick", "frames 1");
		Assert.Equal(3, TestHost.Find("Chapter List").transform.childCount);
		Assert.True(Shown(Card(0), "Details"));
		Assert.Equal("33%", Card(0).transform.Find("Details/Progress").GetComponent<Text>().text);
		Assert.True(Shown(Card(2), "Stars Not Enough"));
		Assert.Equal("30", Card(2).transform.Find("Stars Not Enough/Stars Count").GetComponent<Text>().text);

		// A third switch shows another set, whose second card offers a purchase at $0.99.
		TestHost.Run("click SwitchBranchButton OnClick", "frames 1");
		Assert.True(Shown(Card(0), "New"));
		Assert.True(Shown(Card(1), "Buy"));
		Assert.Equal("$0.99", Card(1).transform.Find("Buy/Price").GetComponent<Text>().text);

		TestHost.Run("click Back onClick", "frames 1");
		Assert.NotNull(TestHost.Find("Main Frame"));
		// Escape closes the chapter screen just as the Back button does.
		TestHost.Run("click PlayButton onClick", "down Escape", "frames 1");
		Assert.Null(TestHost.Find("Chapter Select"));
		Assert.NotNull(TestHost.Find("Main Frame"));
	}

	[Fact]
	public void FullChapterShowsComplete()
	{
		TestHost.Pass(3, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10);
		TestHost.Run("click PlayButton onClick", "frames 1");
		Assert.True(Shown(Card(0), "Complete"));
		Assert.True(Shown(Card(1), "New"));
	}

	[Fact]
	public void LevelListPagesStatesAndStart()
	{
		TestHost.Pass(2, 1);
		TestHost.Run("click PlayButton onClick", "frames 1", "click Chapter(Clone) OnPress", "frames 1");
		Transform list = TestHost.Find("Level List").transform;
		Assert.Equal(2, list.childCount);
		// Level 1 at two stars shows Star 2 opaque and Star 3 at alpha 0.1. Level 2 is new and
		// level 3 is locked.
		Assert.Equal(9, list.GetChild(0).childCount);
		Transform one = list.GetChild(0).GetChild(0), two = list.GetChild(0).GetChild(1), three = list.GetChild(0).GetChild(2);
		Assert.Equal(1f, one.Find("Stars/Star 2").GetComponent<Image>().color.a);
		Assert.Equal(0.1f, one.Find("Stars/Star 3").GetComponent<Image>().color.a);
		Assert.True(two.Find("New").gameObject.activeSelf);
		Assert.True(three.Find("Lock").gameObject.activeSelf);

		// Pressing the locked third level keeps the Menu scene. The second level loads Game and
		// sets currentLevel.
		TestHost.Run("click Level(Clone)#3 OnPress", "frames 20");
		Assert.Equal("Menu", Application.loadedLevelName);
		TestHost.Run("click Level(Clone)#2 OnPress", "frames 20");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(2, Game.currentLevel.id);
	}

	[Fact]
	public void NoLivesGoesBackToMainFrame()
	{
		TestHost.Pass(1, 1);
		TestHost.Run("click PlayButton onClick", "frames 1", "click Chapter(Clone) OnPress", "frames 1");
		// Lives are zeroed directly, so starting an open level falls back to the main frame.
		Game.instance.lifes = 0;
		TestHost.Run("click Level(Clone)#2 OnPress", "frames 20");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(TestHost.Find("Main Frame"));
	}

	[Fact]
	public void ChapterWithOneLevelStartsIt()
	{
		TestHost.Run("click PlayButton onClick", "frames 1", "mouse down 600 600", "frames 1", "mouse up 100 600", "frames 1");
		// A chapter press right after a 500-pixel drag stays in the menu, while a press after an
		// in-place tap loads the level.
		TestHost.Run("click Chapter(Clone) OnPress", "frames 20");
		Assert.Equal("Menu", Application.loadedLevelName);
		TestHost.Run("mouse down 100 600", "frames 1", "mouse up 100 600", "frames 1", "click Chapter(Clone) OnPress", "frames 20");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(TestHost.Find("level_1(Clone)"));
	}

	[Fact]
	public void SwipePagingSnapsToCells()
	{
		TestHost.Pass(1, 1);
		TestHost.Run("click PlayButton onClick", "frames 1", "click Chapter(Clone) OnPress", "frames 1");
		Transform list = TestHost.Find("Level List").transform;
		TestHost.Run("mouse down 600 600", "frames 1", "mouse up 100 600", "frames 1");
		// A 500-pixel left drag snaps the list one page to -500, and a second drag does not move
		// it further.
		Assert.Equal(-500f, list.localPosition.x);
		TestHost.Run("mouse down 600 600", "frames 1", "mouse up 100 600", "frames 1");
		Assert.Equal(-500f, list.localPosition.x);
		TestHost.Run("touch began 1 100 600", "frames 1", "touch ended 1 400 600", "frames 1");
		// A 300-pixel right touch drag snaps back to 0, while a 100-pixel left drag is too short
		// to change page.
		Assert.Equal(0f, list.localPosition.x);
		TestHost.Run("mouse down 600 600", "frames 1", "mouse up 500 600", "frames 1");
		Assert.Equal(0f, list.localPosition.x);
	}
}
