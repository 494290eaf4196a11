/*
 * Registers builders for the Menu, Game and Test scenes with Host. Each builder first calls Common
 * for the audio, CommonPack and transition objects, then adds its own objects. Builders read
 * Assets.game and Assets.effect, so Assets' prefabs must exist by the time a scene is built.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	// The Menu, Game and Test scenes, built as their scene files would hold them.
	public static class Scenes
	{
		public static void Register()
		{
			// Game.StartLevel goes through SceneTransition.StartScene("Game"), and
			// Game.OnLevelWasLoaded instantiates the current level only in the scene with this
			// name.
			Host.RegisterScene("Menu", Menu);
			Host.RegisterScene("Game", GameScene);
			Host.RegisterScene("Test", Test);
		}

		/// <summary>
		/// Every scene gets these three roots: AudioController, CommonPack, and SceneTransition
		/// with its background and two overlays.
		/// </summary>
		static void Common()
		{
			Go("AudioController").AddComponent<AudioController>();
			// gamePrefab copies Assets.game, which is null until Assets' build callback has run.
			Go("CommonPack").AddComponent<CommonPack>().gamePrefab = Assets.game;
			GameObject transitionObject = Go("SceneTransition");
			SceneTransition transition = transitionObject.AddComponent<SceneTransition>();
			transition.background = Spr("Background", transitionObject);
			transition.transitionIn = Overlay("Transition In", transition);
			transition.transitionOut = Overlay("Transition Out", transition);
			// The transition's animation field points at the In overlay's animator, not the Out
			// one's.
			transition.animation = transition.transitionIn.GetComponent<FrameAnimator>();
		}

		static GameObject Overlay(string name, SceneTransition transition)
		{
			// Overlays start inactive. FrameAnimator restarts in OnEnable, so each activation
			// plays its 10 frames (0.2 s at speed 50) and then sends OnFinish to the overlay's
			// components, TransitionCallback among them.
			GameObject overlay = Go(name, transition.gameObject, 0, 0, null, false);
			Anim(overlay, 10);
			overlay.AddComponent<TransitionCallback>().parent = transition;
			return overlay;
		}

		/// <summary>
		/// The main frame is active; the chapter and level frames are built inactive, as are the
		/// watch-ad and premium buttons inside the main frame.
		/// </summary>
		static void Menu()
		{
			Common();
			GameObject ui = Go("MenuUI");
			MenuUI menu = ui.AddComponent<MenuUI>();

			menu.mainFrame = Go("Main Frame", ui);
			MenuMainStats stats = menu.mainFrame.AddComponent<MenuMainStats>();
			stats.lifes = Txt("Lifes", menu.mainFrame);
			stats.lifesCountdown = Txt("Lifes Countdown", menu.mainFrame);
			stats.stars = Txt("Stars", menu.mainFrame);
			stats.cups = Txt("Cups", menu.mainFrame);
			stats.playButton = Go("PlayButton", menu.mainFrame);
			stats.playButton.AddComponent<PlayButton>();
			stats.freePlaceButton = Go("FreePlaceButton", menu.mainFrame);
			stats.watchButton = Go("WatchAdButton", menu.mainFrame, 0, 0, null, false);
			stats.watchButton.AddComponent<WatchAdButton>().label = Txt("Label", stats.watchButton);
			stats.premiumButton = Go("BuyPremiumButton", menu.mainFrame, 0, -100, null, false);
			stats.premiumButton.AddComponent<BuyPremiumButton>();
			Go("CloseButton", menu.mainFrame).AddComponent<CloseButton>();

			menu.chapterFrame = Go("Chapter Select", ui, 0, 0, null, false);
			ChapterSelect chapters = menu.chapterFrame.AddComponent<ChapterSelect>();
			chapters.listContainer = Go("Chapter List", menu.chapterFrame);
			chapters.prefab = ChapterCard(menu.chapterFrame);
			// SwipeSnap is given the same list container object as ChapterSelect.
			menu.chapterFrame.AddComponent<SwipeSnap>().listContainer = chapters.listContainer;
			Go("SwitchBranchButton", menu.chapterFrame).AddComponent<SwitchBranchButton>();
			Go("Back", menu.chapterFrame).AddComponent<MenuBackButton>();

			menu.levelFrame = Go("Level Select", ui, 0, 0, null, false);
			LevelSelect levels = menu.levelFrame.AddComponent<LevelSelect>();
			levels.listContainer = Go("Level List", menu.levelFrame);
			levels.title = Txt("Title", menu.levelFrame);
			SwipeSnap swipe = menu.levelFrame.AddComponent<SwipeSnap>();
			swipe.listContainer = levels.listContainer;
			// Level cells are 500 wide; the chapter SwipeSnap keeps its default cell size.
			swipe.cellSize = new Vector2(500, 0);
			Go("Back", menu.levelFrame).AddComponent<MenuBackButton>();
		}

		/// <summary>
		/// A single card template, built as a child of the chapter frame; the complete, new, buy
		/// and stars-needed texts each carry empty child texts such as Name and Price.
		/// </summary>
		static GameObject ChapterCard(GameObject parent)
		{
			GameObject card = Go("Chapter", parent);
			ChapterView view = card.AddComponent<ChapterView>();
			view.thumb = Spr("Thumb", card);
			view.title = Txt("Title", card);
			view.details = Go("Details", card);
			view.progress = Txt("Progress", view.details);
			view.currentStars = Txt("Current Stars", view.details);
			view.totalStars = Txt("Total Stars", view.details);
			view.locked = Txt("Locked", card, "LOCKED");
			view.complete = Txt("Complete", card, "COMPLETE");
			Txt("Name", view.complete);
			view.newStatus = Txt("New", card, "NEW");
			Txt("Name", view.newStatus);
			view.buy = Txt("Buy", card, "BUY");
			Txt("Name", view.buy);
			Txt("Price", view.buy);
			view.starsNotEnough = Txt("Stars Not Enough", card, "STARS NEEDED");
			Txt("Stars Count", view.starsNotEnough);
			return card;
		}

		static void GameScene()
		{
			Common();
			GameObject camera = Go("ViewCamera");
			camera.AddComponent<CameraController>();
			camera.AddComponent<Camera>();

			GameObject ui = Go("UI");
			GameUI gameUI = ui.AddComponent<GameUI>();
			ui.AddComponent<GameButtonsHandler>();
			gameUI.panelTop = Go("Top Panel", ui);
			// The bottom panel is both stored on GameUI and given a BottomPanel holding the time
			// and six mode texts.
			GameObject bottom = gameUI.panelBottom = Go("Bottom Panel", ui);
			BottomPanel panel = bottom.AddComponent<BottomPanel>();
			panel.time = Txt("Time", bottom);
			panel.mode1 = Txt("Mode 1", bottom, "Reach the finish");
			panel.mode2 = Txt("Mode 2", bottom, "Reach the finish in time");
			panel.mode3 = Txt("Mode 3", bottom, "Collect the items");
			panel.mode4 = Txt("Mode 4", bottom, "Keep up with the screen");
			panel.mode5 = Txt("Mode 5", bottom, "Deliver the cargo");
			panel.mode6 = Txt("Mode 6", bottom, "Dock at the station");

			gameUI.modalResult = Go("Results", ui, 0, 0, null, false);
			ResultModal result = gameUI.modalResult.AddComponent<ResultModal>();
			result.chapterName = Txt("Chapter", gameUI.modalResult);
			result.missionNumber = Txt("Mission", gameUI.modalResult);
			// The time text sits at (1, -2), beside its icon at (0, -2).
			result.timeValue = Txt("Time", gameUI.modalResult, "", 1, -2);
			result.timeIcon = Spr("Time Icon", gameUI.modalResult, 0, -2);
			// Option(n) places option n at y = -n, so the three sit at -1, -2 and -3.
			result.option1 = Option(gameUI.modalResult, 1);
			result.option2 = Option(gameUI.modalResult, 2);
			result.option3 = Option(gameUI.modalResult, 3);

			gameUI.modalMapFailed = Go("MapFailed", ui, 0, 0, null, false);
			FailedModal failed = gameUI.modalMapFailed.AddComponent<FailedModal>();
			failed.chapterName = Txt("Chapter", gameUI.modalMapFailed);
			failed.missionNumber = Txt("Mission", gameUI.modalMapFailed);
			failed.noLifes = Go("No Lifes", gameUI.modalMapFailed);
			failed.label = Txt("Ad Lifes", failed.noLifes);
			failed.haveLifes = Go("Have Lifes", gameUI.modalMapFailed);
			// The rollback button sits one unit below the Have Lifes group.
			failed.rollbackButton = Go("Rollback", failed.haveLifes, 0, -1);
			failed.lifesContainer = Go("Lifes", failed.haveLifes);
			failed.lifeCount = Txt("Count", failed.lifesContainer);

			gameUI.modalScenario = Go("Scenario", ui, 0, 0, null, false);
			gameUI.modalScenario.AddComponent<ScenarioController>().text = Txt("Text", gameUI.modalScenario);
			// Txt has no active flag, so the paused label is hidden right after it is made.
			gameUI.modalPaused = Txt("Paused", ui, "PAUSED");
			gameUI.modalPaused.SetActive(false);
			gameUI.modalContainer = Go("Modals", ui);

			Go("Replay Controller").AddComponent<ReplayController>();
		}

		static GameObject Option(GameObject modal, int number)
		{
			// Each option's StatusYes star is an Img with a StarAnimation using Assets.effect,
			// which must already be built.
			GameObject option = Go("Option " + number, modal, 0, -number);
			GameObject star = Img("StatusYes", option);
			star.AddComponent<StarAnimation>().starEffect = Assets.effect;
			Txt("Title", option);
			return option;
		}

		// TestLevelScript starts the level of each button tagged Level named "level_N" with N above 0.
		static void Test()
		{
			Common();
			Go("TestLevelScript").AddComponent<TestLevelScript>();
			// Two Level-tagged roots, numbered 0 and 2, give one case on each side of the rule
			// above.
			Go("level_0", null, 0, 0, "Level");
			Go("level_2", null, 0, 0, "Level");
			Go("TestHandlers").AddComponent<TestHandlers>();
		}
	}
}
