/*
 * Plays levels end to end through TestHost, which runs scripted steps such as clicks, key presses,
 * touches and frame counts and looks objects up by name. Each test reaches a level from the menu
 * or with Pass and PlayLevel, advances with Fly or frames, then reads back LevelController state,
 * UI text, saved results and lives. The static helpers read the current LevelController, the live
 * rocket and whether star n shows its StatusYes mark.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Levels, played through the example's Game and Test scenes.
public class LevelTests
{
	static LevelController Level { get { return LevelController.GetInstance(); } }
	static GameObject Rocket { get { return TestHost.Find("Rocket"); } }
	static bool Star(int n) { return TestHost.Find("Option " + n).transform.Find("StatusYes").gameObject.activeSelf; }

	/// <summary>
	/// xUnit builds a new LevelTests instance for each test, so every test starts from its own
	/// StartGame call.
	/// </summary>
	public LevelTests() { TestHost.StartGame(); }

	[Fact]
	public void StartDialogTutorialAndGoal()
	{
		// Play, then the chapter button, then 16 frames before the level is checked.
		TestHost.Run("click PlayButton onClick", "frames 1", "click Chapter(Clone) OnPress", "frames 16");
		Assert.NotNull(TestHost.Find("atmosphere"));
		Assert.NotNull(Rocket);
		Assert.Same(Resources.Load("music/space"), AudioController.instance.music.clip);
		Assert.Equal("Hi, pilot! Your rocket has two thrusters.", TestHost.Find("Scenario").transform.Find("Text").GetComponent<Text>().text);
		TestHost.Run("click Scenario OnTap", "click Scenario OnTap", "frames 1");
		Assert.NotNull(TestHost.Find("Tutorial(Clone)"));
		// Two taps dismiss the opening dialog and bring up the tutorial; the level starts only
		// once the tutorial is gone 30 frames later.
		Assert.False(Level.started);
		TestHost.Run("frames 30");
		Assert.Null(TestHost.Find("Tutorial(Clone)"));
		Assert.True(Level.started);
		Assert.Equal("Reach the finish", TestHost.Find("Mode 1").GetComponent<Text>().text);
		Assert.Null(TestHost.Find("Mode 2"));
		TestHost.Run("frames 60");
		Assert.Equal("1 sec", TestHost.Find("Bottom Panel").transform.Find("Time").GetComponent<Text>().text);
	}

	[Fact]
	public void FlightFloorWallsCameraAndJet()
	{
		TestHost.PlayLevel(3);
		TestHost.Run("frames 20");
		Assert.Equal(1f, Rocket.transform.position.y);
		TestHost.Run("down A", "down D", "frames 30");
		RocketController rocket = Rocket.GetComponent<RocketController>();
		Assert.True(rocket.particleFireLeft.GetComponent<ParticleSystem>().isPlaying);
		// With both keys held, the looping jet4 source must be at volume 0.5.
		Assert.Equal(0.5f, AudioController.instance.GetComponents<AudioSource>().First(s => s.loop && s.clip == Resources.Load("sounds/jet4")).volume);
		Assert.True(Rocket.transform.position.y > 3);
		Assert.True(CameraController.GetInstance().transform.position.y > 0);
		// Releasing the keys and touching at x 600 must leave only the right fire burning, with
		// the rocket kept within x -5 to 5 and not below the floor.
		TestHost.Run("up A", "up D", "touch began 1 600 600", "frames 150");
		Assert.False(rocket.particleFireLeft.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(rocket.particleFireRight.GetComponent<ParticleSystem>().isPlaying);
		Assert.InRange(Rocket.transform.position.x, -5f, 5f);
		Assert.True(Rocket.transform.position.y >= 1);
	}

	[Fact]
	public void ScrollerCameraAndSpeedSwitch()
	{
		TestHost.Pass(1, 1, 2, 3);
		TestHost.PlayLevel(4);
		float y = CameraController.GetInstance().transform.position.y;
		TestHost.Run("frames 50");
		Assert.True(CameraController.GetInstance().transform.position.y > y + 1);
		// The scroller target speed starts at 1 and has switched to 2 after flying on.
		Assert.Equal(1f, Level.scrollerTargetSpeed);
		TestHost.Fly(60);
		Assert.Equal(2f, Level.scrollerTargetSpeed);
	}

	[Fact]
	public void FinishStarsDialogResultAndNext()
	{
		TestHost.PlayLevel(1);
		TestHost.Fly(80);
		Assert.True(Level.finished);
		Assert.Equal("Well flown! The next mission is waiting.", TestHost.Find("Scenario").transform.Find("Text").GetComponent<Text>().text);
		TestHost.Run("click Scenario OnTap", "frames 1");
		Assert.True(Star(1) && Star(2) && !Star(3));
		Assert.Equal("Mission 1", TestHost.Find("Mission").GetComponent<Text>().text);
		LevelResult saved = Game.instance.GetLevelResult(1);
		Assert.True(saved.star2 && !saved.star3);
		float best = saved.bestTime;

		TestHost.Run("click UI OnRestart", "frames 1");
		TestHost.PlayLevel(1);
		// 1050 idle frames make this run slower, so star 2 is shown but not new, and the earlier
		// best time stays.
		TestHost.Run("frames 1050");
		TestHost.Fly(80);
		TestHost.Run("click Scenario OnTap", "frames 1");
		Assert.True(Star(2));
		Assert.False(Level.currentResult.newStar2);
		Assert.Equal(best, Game.instance.GetLevelResult(1).bestTime);

		TestHost.Run("click UI OnPlayNextLevel", "frames 16");
		Assert.Equal(2, Game.currentLevel.id);
		Assert.NotNull(TestHost.Find("level_2(Clone)"));
		TestHost.Run("click UI OnGoToMenu", "frames 16");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CrashCostsALifeAndRestartOrAd()
	{
		TestHost.Pass(1, 1);
		TestHost.PlayLevel(2);
		TestHost.Fly(50);
		Assert.Null(Rocket);
		Assert.True(Level.failed);
		// The crash destroys the rocket and takes one of 5 lives.
		Assert.Equal(4, Game.instance.lifes);
		TestHost.Run("frames 100");
		Assert.Equal("4", TestHost.Find("Count").GetComponent<Text>().text);
		Assert.NotNull(TestHost.Find("Rollback"));
		TestHost.Run("click UI OnRestart", "frames 16");
		Assert.NotNull(Rocket);
		Assert.False(Level.failed);

		TestHost.Pass(1, 2, 3);
		TestHost.PlayLevel(4);
		Game.instance.lifes = 1;
		// With one life left, 700 frames are enough for the level to fail and show No Lifes;
		// restarting from there is expected to leave 3 lives.
		TestHost.Run("frames 700");
		Assert.True(Level.failed);
		Assert.NotNull(TestHost.Find("No Lifes"));
		TestHost.Run("click UI OnRestart", "frames 1");
		Assert.Equal(3, Game.instance.lifes);
	}

	[Fact]
	public void RollbackAfterAdOnce()
	{
		TestHost.Pass(1, 1);
		TestHost.PlayLevel(2);
		TestHost.Fly(50);
		// SkipLast(14).Last() picks the 15th frame from the end of the replay, the point the
		// rollback must put the new rocket back to.
		ReplayFrame frame = Object.FindObjectsOfType<ReplayController>()[0].frames.SkipLast(14).Last();
		TestHost.Run("frames 100", "click UI ShowAdAndRollback", "frames 1");
		// The ad rollback gives back the lost life, 4 to 5, and holds the time scale at 0.01 until
		// 100 frames later.
		Assert.Equal(5, Game.instance.lifes);
		Assert.Equal(frame.position, TestHost.Find("Rocket1(Clone)").transform.position);
		Assert.Null(TestHost.Find("MapFailed"));
		Assert.Equal(0.01f, Time.timeScale);
		TestHost.Run("frames 100");
		Assert.Equal(1f, Time.timeScale);
		TestHost.Fly(60);
		TestHost.Run("frames 100");
		Assert.True(Level.failed);
		// A second crash in the same level offers no rollback.
		Assert.Null(TestHost.Find("Rollback"));
	}

	[Fact]
	public void CollectItemsAndBonus()
	{
		TestHost.PlayLevel(1);
		TestHost.Fly(80);
		// Level 1 yields two bonus items and no ordinary ones, and two CollectItem objects are
		// still live afterwards.
		Assert.Equal(2, Level.collectedBonusItems);
		Assert.Equal(0, Level.collectedItems);
		Assert.Equal(2, Object.FindObjectsOfType<CollectItem>().Length);
		TestHost.Pass(1, 1, 2);
		TestHost.PlayLevel(3);
		TestHost.Fly(80);
		Assert.Equal(3, Level.collectedItems);
		Assert.True(Level.finished);
	}

	[Fact]
	public void PauseResumeMenu()
	{
		TestHost.Pass(1, 1, 2);
		TestHost.PlayLevel(3);
		TestHost.Run("down Escape", "frames 1");
		Assert.NotNull(TestHost.Find("Paused"));
		Assert.True(Game.paused);
		float time = Level.time;
		// While paused, held keys leave the rocket at y 1 and the level clock unchanged.
		TestHost.Run("down A", "down D", "frames 20");
		Assert.Equal(1f, Rocket.transform.position.y);
		Assert.Equal(time, Level.time);
		TestHost.Run("click UI OnReturnToGame", "frames 20");
		Assert.Null(TestHost.Find("Paused"));
		Assert.True(Level.time > time);
		TestHost.Run("click UI OnPause", "click UI OnGoToMenu", "frames 16");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeDoesNotPauseOverADialog()
	{
		Game.instance.StartLevel(1);
		// With the opening Scenario dialog up, Escape does not open the pause menu.
		TestHost.Run("frames 16", "down Escape", "frames 1");
		Assert.Null(TestHost.Find("Paused"));
		Assert.NotNull(TestHost.Find("Scenario"));
	}

	[Fact]
	public void CargoOnARopeToTheFinish()
	{
		TestHost.Pass(1, 1, 2, 3, 4);
		TestHost.PlayLevel(5);
		GameObject cargo = TestHost.Find("Cargo(Clone)");
		Assert.True(cargo.GetComponent<SpringJoint2D>().enabled);
		TestHost.Fly(60);
		// After flying, the cargo must hang between 0 and 1.5 below the rocket, and the first
		// chain object must be destroyed.
		Assert.InRange(Rocket.transform.position.y - cargo.transform.position.y, 0f, 1.5f);
		Assert.True(Object.FindObjectsOfType<ChainController>()[0].destroyed);
		TestHost.Run("click UI OnPause");
		// Pausing makes the cargo kinematic and resuming clears that again.
		Assert.True(cargo.GetComponent<Rigidbody2D>().isKinematic);
		TestHost.Run("click UI OnReturnToGame");
		Assert.False(cargo.GetComponent<Rigidbody2D>().isKinematic);
		TestHost.Fly(30);
		Assert.True(Level.finished);
	}

	// Each named object moves or turns within a few frames.
	static void Moves(params string[] names)
	{
		Transform[] transforms = names.Select(name => TestHost.Find(name).transform).ToArray();
		// Position and Euler angles are summed into one vector, so a change in either shows as a
		// difference after 15 frames.
		Vector3[] before = transforms.Select(t => t.position + t.eulerAngles).ToArray();
		TestHost.Run("frames 15");
		for (int i = 0; i < names.Length; i++)
			Assert.True(before[i] != transforms[i].position + transforms[i].eulerAngles, names[i] + " did not move");
	}

	[Fact]
	public void LevelObjectsAndDecorationsRun()
	{
		TestHost.Pass(1, 1, 2, 3, 4, 5, 6, 7, 8, 9);
		TestHost.PlayLevel(1);
		TestHost.Run("down A", "down D");
		Moves("Cloud", "Hills", "Sputnik");
		TestHost.Run("up A", "up D");
		TestHost.PlayLevel(2);
		Moves("Blades", "Grass");
		Assert.NotEqual(1f, TestHost.Find("Fire Light").GetComponent<Light>().intensity);
		TestHost.PlayLevel(3);
		TestHost.Fly(50);
		// After flying through level 3, the fake platform is fully transparent and door 1 has
		// moved past x 1.
		Assert.Equal(0f, TestHost.Find("Fake Platform").GetComponent<SpriteRenderer>().color.a);
		Assert.True(TestHost.Find("Door 1").transform.position.x > 1);
		TestHost.PlayLevel(4);
		Moves("Rock", "Comet");
		TestHost.PlayLevel(5);
		Moves("Alarm");
		TestHost.PlayLevel(6);
		Assert.NotNull(Rocket.transform.Find("Station Light"));
		Assert.Same(Resources.Load("flags/left/1"), TestHost.Find("Flag 1").GetComponent<SpriteRenderer>().sprite);
		TestHost.Fly(80);
		Assert.True(Level.finished);
		TestHost.PlayLevel(7);
		TestHost.Run("tilt 0.5", "frames 20");
		// A tilt of 0.5 must turn the stars to 45 degrees, to one decimal place.
		Assert.Equal(45f, TestHost.Find("Stars").transform.eulerAngles.z, 1);
		// The flashlight sits on the rocket in level 7 and is absent in level 8.
		Assert.Equal(Rocket.transform.position, TestHost.Find("Flashlight").transform.position);
		TestHost.PlayLevel(8);
		Assert.Null(TestHost.Find("Flashlight"));
		TestHost.PlayLevel(9);
		Moves("Pixel Cloud");
		TestHost.PlayLevel(10);
		TestHost.Fly(50);
		Assert.True(Rocket.transform.position.x > 0);
	}

	[Fact]
	public void HardCargoHitFails()
	{
		TestHost.Pass(1, 1, 2, 3, 4);
		TestHost.PlayLevel(5);
		TestHost.Fly(20);
		TestHost.Run("frames 100");
		Assert.False(Level.failed);
		// After the first short flight and 100 frames the level has not failed; after Fly(42) and
		// 110 frames it has failed but not finished, with the rocket still present and one life
		// gone.
		TestHost.Fly(42);
		TestHost.Run("frames 110");
		Assert.True(Level.failed);
		Assert.False(Level.finished);
		Assert.NotNull(Rocket);
		Assert.Equal(4, Game.instance.lifes);
	}

	[Fact]
	public void TestSceneStartsALevel()
	{
		// Loading the Test scene must end in the Game scene with level 2 loaded.
		TestHost.Run("scene Test", "frames 20");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(2, Game.currentLevel.id);
		Assert.NotNull(TestHost.Find("level_2(Clone)"));
	}
}
