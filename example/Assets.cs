/*
 * Registers the game's assets with Host under path keys. Blank sounds and sprites are registered
 * directly, and the prefab GameObjects are built inside the callback handed to Host.BuildAssets.
 * That callback fills the static game and effect fields that Scenes reads. It also keeps an order:
 * effect exists before the rocket, items and chain copy it, and cargo exists before level 5 takes
 * it. LevelPrefab lays out the parts every level shares, then adds the objects of levels 1 to 10
 * by id, using Item and Station as helpers.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	// The prefabs and blank art and sound that Resources.Load and the scenes' fields refer to.
	public static class Assets
	{
		/// <summary>
		/// Set inside the BuildAssets callback and null before it runs; Scenes copies game into
		/// CommonPack.gamePrefab and effect into each result star.
		/// </summary>
		public static GameObject game, effect;
		/// <summary>
		/// Never registered under a key; level 5 reaches it only through
		/// LevelController.cargoPrefab.
		/// </summary>
		static GameObject cargo;

		static readonly string[] sounds = { "jet4", "fade-in", "fade-out", "boom1", "boom2", "boom3", "lose1", "lose2", "lose3", "lose4",
			"win1", "win2", "win3", "win4", "win5", "pick", "new-star", "star-blop", "stretch", "broken-glass", "out-slowmo" };
		static readonly string[] music = { "main", "military", "mks", "outskirt", "space", "vega", "ambience-pixel" };
		static readonly string[] themes = { "atmosphere", "outskirts", "vega_blue", "open_space", "military_base", "space_station",
			"vega_purple", "vega_yellow", "pixel_japan" };

		public static void Register(string apiUrl)
		{
			foreach (string name in sounds) Host.RegisterAsset("sounds/" + name, new AudioClip());
			foreach (string name in music) Host.RegisterAsset("music/" + name, new AudioClip());
			for (int id = 1; id <= 6; id++) Host.RegisterAsset("menu/chapters/thumb-" + id, new Sprite());
			// Ids 0 to 21 on both sides give 44 keys, from "flags/left/0" to "flags/right/21".
			for (int id = 0; id <= 21; id++) foreach (string side in new[] { "left", "right" }) Host.RegisterAsset("flags/" + side + "/" + id, new Sprite());
			Host.BuildAssets(() =>
			{
				game = Go("Game");
				game.AddComponent<Game>().apiUrl = apiUrl;
				game.AddComponent<InAppPurchasing>();
				game.AddComponent<PlayGamesController>();
				Go("AdController", game).AddComponent<AdController>();
				Host.RegisterAsset("Game", game);

				// Built before Rocket, Item and level 5's chain run, because each copies this
				// reference into a destroyEffect field; built after them, those fields would hold
				// null.
				effect = Spr("Effect");
				Host.RegisterAsset("menu/Level", LevelButton());
				Host.RegisterAsset("rockets/Rocket1", Rocket());
				GameObject tutorial = Spr("Tutorial");
				tutorial.AddComponent<TutorialScript>();
				// Twenty-five frames at FrameAnimator's default speed of 50 frames a second last
				// about 0.5 s, after which it sends OnAnimationFinished to the tutorial's
				// components.
				Anim(tutorial, 25, "OnAnimationFinished");
				Host.RegisterAsset("other/Tutorial", tutorial);
				foreach (string name in themes) Host.RegisterAsset("themes/" + name, Theme(name));
				// Built here, ahead of the level loop, because LevelPrefab(5) assigns it; it gets
				// a 0.6 by 0.6 collider and a blank rope sprite.
				cargo = Box("Cargo", null, 0, 0, 0.6f, 0.6f);
				cargo.AddComponent<Rigidbody2D>();
				cargo.AddComponent<Cargo>().rope = new Sprite();
				cargo.AddComponent<PhysicsPauseSensitive>();
				// Ids 1 to 18 are all registered, but the switch in LevelPrefab adds objects only
				// for 1 to 10, so levels 11 to 18 hold just the spawner, controller, finish line
				// and two platforms.
				for (int id = 1; id <= 18; id++) Host.RegisterAsset("levels/level_" + id, LevelPrefab(id));
			});
		}

		/// <summary>
		/// Builds the level select button; the stars group sits 50 below the button, and its three
		/// stars sit at x -40, 0 and 40 within it.
		/// </summary>
		static GameObject LevelButton()
		{
			GameObject button = Go("Level");
			LevelButtonController controller = button.AddComponent<LevelButtonController>();
			controller.label = Txt("Label", button);
			controller.statusNew = Txt("New", button, "NEW");
			controller.statusLock = Spr("Lock", button);
			controller.stars = Go("Stars", button, 0, -50);
			controller.star1 = Img("Star 1", controller.stars, -40);
			controller.star2 = Img("Star 2", controller.stars);
			controller.star3 = Img("Star 3", controller.stars, 40);
			controller.tapMarker = Img("TapMarker", button);
			controller.tapMarker.AddComponent<TapMarker>();
			return button;
		}

		/// <summary>
		/// The rocket is tagged Player and given a kinematic body, which forces and gravity do not
		/// move, plus a 0.8 by 1.6 collider; its two flames sit 0.3 to each side and 0.9 below its
		/// centre.
		/// </summary>
		static GameObject Rocket()
		{
			GameObject rocket = Spr("Rocket1", null, 0, 0, "Player");
			RocketController controller = rocket.AddComponent<RocketController>();
			rocket.AddComponent<Rigidbody2D>().isKinematic = true;
			rocket.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
			controller.particleFireLeft = Go("Flame Left", rocket, -0.3f, -0.9f);
			controller.particleFireLeft.AddComponent<ParticleSystem>();
			controller.particleFireRight = Go("Flame Right", rocket, 0.3f, -0.9f);
			controller.particleFireRight.AddComponent<ParticleSystem>();
			controller.destroyEffect = effect;
			return rocket;
		}

		/// <summary>
		/// Every theme is tagged Theme; only space_station also gets ThemeSpaceStation, with a
		/// darkness sprite and a child carrying a Light.
		/// </summary>
		static GameObject Theme(string name)
		{
			GameObject theme = Spr(name, null, 0, 0, "Theme");
			theme.AddComponent<ThemeScript>();
			if (name == "space_station")
			{
				ThemeSpaceStation station = theme.AddComponent<ThemeSpaceStation>();
				station.darkness = Spr("Darkness", theme);
				station.light = Go("Station Light", theme);
				station.light.AddComponent<Light>();
			}
			return theme;
		}

		/// <summary>
		/// Places a 0.6 by 0.6 box tagged Collectable in level at (x, y), named Bonus or Item by
		/// the flag, with a child sprite stored in animatedSprite.
		/// </summary>
		static void Item(GameObject level, float x, float y, bool bonus)
		{
			GameObject item = Box(bonus ? "Bonus" : "Item", level, x, y, 0.6f, 0.6f, "Collectable");
			CollectItem collect = item.AddComponent<CollectItem>();
			collect.bonus = bonus;
			collect.destroyEffect = effect;
			collect.animatedSprite = Spr("Sprite", item);
		}

		static GameObject Lit(string name, GameObject parent, float x, float y)
		{
			GameObject go = Go(name, parent, x, y);
			go.AddComponent<Light>();
			return go;
		}

		// The rocket starts near y = 1 and the finish line is at y = 12 (20 on the scroller level).
		static GameObject LevelPrefab(int id)
		{
			// Every level is tagged Level and gets the same parts: a spawner at y = 1, a
			// controller, a finish line, and two 2 by 0.5 platforms at (-3.5, 5) and (3.5, 8); the
			// switch then adds each level's own objects.
			GameObject level = Go("level_" + id, null, 0, 0, "Level");
			level.AddComponent<LevelScript>();
			Go("RocketSpawner", level, 0, 1).AddComponent<RocketSpawner>();
			LevelController controller = Go("LevelController", level).AddComponent<LevelController>();
			GameObject finishLine = Go("FinishLine", level, 0, id == 4 ? 20 : 12);
			Finish finish = finishLine.AddComponent<Finish>();
			finish.line1 = Spr("Line 1", finishLine);
			finish.line2 = Spr("Line 2", finishLine);
			Box("Platform", level, -3.5f, 5, 2, 0.5f, "Platform");
			Box("Platform", level, 3.5f, 8, 2, 0.5f, "Platform");
			switch (id)
			{
				case 1:
					Item(level, 0, 4, true);
					Item(level, 0, 7, true);
					Item(level, -3, 10, true);
					Item(level, 2, 6, false);
					Go("Bonus Spawner", level).AddComponent<CollectBonusSpawner>();
					Go("Cloud", level, 0, 9).AddComponent<CloudController>();
					Spr("Hills", level, 0, 2).AddComponent<DepthController>().farFactor = 0.5f;
					Spr("Sputnik", level, 3, 11).AddComponent<SputnikAnimator>();
					break;
				case 2:
					Box("Platform", level, 0, 6.5f, 3, 0.5f, "Platform");
					// Add returns the component, so the windmill's rotateTarget is set to a
					// separate Blades sprite one unit above it in the same statement.
					Add<WindmealDecoration>(Spr("Windmill", level, -4, 2)).rotateTarget = Spr("Blades", level, -4, 3);
					Spr("Grass", level, 4, 1.5f).AddComponent<WindSensitiveDecorController>();
					Add<DecorFireCamp>(Spr("Campfire", level, 3, 1)).lightObject = Lit("Fire Light", level, 3, 1.5f);
					Go("Rain", level).AddComponent<RainController>().directionalLight = Lit("Sky Light", level, 0, 10);
					break;
				case 3:
					Item(level, 0, 3, false);
					Item(level, 0, 5, false);
					Item(level, 0, 7, false);
					Item(level, 2, 6, true);
					Spr("Fake Platform", level, -2, 9).AddComponent<FakePlatformScript>();
					Station(level, 0, 10);
					break;
				case 4:
					Go("Speed Switch", level, 0, 8).AddComponent<ScrollerSpeedSwitcherScript>().newSpeedValue = 2;
					AsteroidScript asteroid = Go("Asteroid", level, -3, 11).AddComponent<AsteroidScript>();
					asteroid.sprite1 = Spr("Shadow", asteroid.gameObject);
					asteroid.sprite2 = Spr("Rock", asteroid.gameObject);
					asteroid.sprite3 = Spr("Glow", asteroid.gameObject);
					Spr("Sun", level, 4, 16);
					FlyObjectScript fly = Go("Comet Path", level).AddComponent<FlyObjectScript>();
					fly.start = Go("Start", fly.gameObject, -4, 14);
					fly.end = Go("End", fly.gameObject, 4, 15);
					fly.target = Spr("Comet", fly.gameObject, -4, 14);
					break;
				case 5:
					controller.cargoPrefab = cargo;
					// A 10 wide ground box; with height 0.5 centred at -0.45, its top edge lies at
					// -0.2.
					Box("Ground", level, 0, -0.45f, 10, 0.5f, "Platform");
					Spr("Alarm", level, 4, 3).AddComponent<DecorAlarm>();
					ChainController chain = Go("Chain", level, 0, 9).AddComponent<ChainController>();
					chain.point1 = Go("Point 1", chain.gameObject, -2, 0);
					chain.point2 = Go("Point 2", chain.gameObject, 2, 0);
					chain.linkSprite = new Sprite();
					chain.material = new Material();
					chain.destroyEffect = effect;
					break;
				case 6:
					Station(level, 0, 9);
					break;
				case 7:
				case 8:
					// Levels 7 and 8 share this layout; only level 7 sets lightOn true.
					controller.lightOn = id == 7;
					Add<RocketFlashLight>(Spr("Flashlight", level, 0, 1, "Light")).darkness = Spr("Darkness", level, 0, 0, "Light");
					Spr("Stars", level, 0, 6).AddComponent<AutoGyroScroll>();
					break;
				case 9:
					Go("Pixel Cloud", level, 0, 7).AddComponent<CloudController>().pixelSnap = true;
					break;
				case 10:
					BlackholeScript hole = Go("Blackhole", level, 4.5f, 9).AddComponent<BlackholeScript>();
					hole.layer1 = Spr("Layer 1", hole.gameObject);
					hole.layer2 = Spr("Layer 2", hole.gameObject);
					hole.layer3 = Spr("Layer 3", hole.gameObject);
					hole.layer4 = Spr("Layer 4", hole.gameObject);
					hole.hole = Spr("Hole", hole.gameObject);
					hole.circlePrefab = new Sprite();
					break;
			}
			return level;
		}

		// Flying into the near sensor opens the doors; the door sensor ends the level.
		static void Station(GameObject level, float x, float y)
		{
			GameObject station = Spr("Space Station", level, x, y);
			SpaceStationContrller controller = station.AddComponent<SpaceStationContrller>();
			// The near sensor is 4 by 1, three units below the station's centre, and the door
			// sensor is 2 by 1, one unit above it; both carry SpaceStationTrigger.
			controller.nearSensor = Box("Near Sensor", station, 0, -3, 4, 1);
			controller.doorSensor = Box("Door Sensor", station, 0, 1, 2, 1);
			controller.nearSensor.AddComponent<SpaceStationTrigger>();
			controller.doorSensor.AddComponent<SpaceStationTrigger>();
			controller.door1 = Spr("Door 1", station, 1, 0);
			controller.door2 = Spr("Door 2", station, -1, 0);
			controller.doorSprite1 = Spr("Flag 1", controller.door1);
			controller.doorSprite2 = Spr("Flag 2", controller.door2);
		}
	}
}
