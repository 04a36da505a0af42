/*
 * Builds menu, navigation, level-select and after-level screens by hand and runs the game's
 * scripts on them. Host routes every scene load through Engine.LevelLoader and records each name.
 * It fills the loading scene with a SceneHopperBegin so a hop goes on to its queued destination,
 * and it passes other names to an optional builder that recreates a screen's objects. The helpers
 * BlocksScene, Navigation, LevelScreen and Totals assemble the objects each screen expects, and
 * Touch, Tap and Press feed input one step at a time. LevelManager ids, the score mode and token
 * amounts are singletons shared between cases, so cases set them back to 0 or HARDCORE when they
 * change them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuNavigationTests : Scene
	{
		// The scenes the host was asked for; the loading scene holds its SceneHopperBegin, as in the game.
		static List<string> Host(Action<string> build = null)
		{
			List<string> loads = new List<string>();
			// Replaces the loader for the whole case, and returns the list so the case can compare
			// the order of loads.
			Engine.LevelLoader = name =>
			{
				loads.Add(name);
				if (name == "SceneHopper") Make("SceneHopperBegin", typeof(SceneHopperBegin));
				else build?.Invoke(name);
			};
			return loads;
		}

		static T Button<T>(string name = "button") where T : Component
		{
			// A collider makes the button hittable by ray casts, and an AudioSource gives it
			// something to play on press.
			return Make(name, typeof(BoxCollider), typeof(AudioSource), typeof(T)).GetComponent<T>();
		}

		[Fact]
		public void StartTheGame_MainPersistentHopsToItsDestination()
		{
			List<string> loads = Host();
			MainPersistent main = Make("_MainPersistent", typeof(MainPersistent)).GetComponent<MainPersistent>();
			main.destination = "FirstScreenMainGame";
			// After 0.3 s the hop has gone through the loading scene to the destination.
			Engine.Run(0.3f);

			Assert.Equal(new[] { "SceneHopper", "FirstScreenMainGame" }, loads);
			Assert.Equal("FirstScreenMainGame", Application.loadedLevelName);
			// The persistent object is still alive after both loads.
			Assert.True(main);
			// a 480x320 screen: low quality, no antialiasing
			Assert.Equal(DisplayQuality.LOW, QualityController.DefaultController().getQuality());
			Assert.Equal(0, QualityController.DefaultController().getAntialiasing());
			Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
			Assert.Equal("A Monster Ate My Homework", OpenFeintManager.Instance.appName);
			Assert.Equal(1, PlayerPrefs.GetInt("areActionsEnabled"));
			Assert.Equal(1, PlayerPrefs.GetInt("checkActionsEnabled"));
			Assert.NotNull(GameObject.Find("AndroidPurchaseManager"));

			// a 1280x800 screen: high quality, antialiased
			Engine.Reset();
			Screen.width = 1280;
			Screen.height = 800;
			Make("_MainPersistent", typeof(MainPersistent));
			Engine.Step(0.05f);
			Assert.Equal(DisplayQuality.HIGH, QualityController.DefaultController().getQuality());
			Assert.Equal(2, QualityController.DefaultController().getAntialiasing());
			Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
			Assert.Equal(AnisotropicFiltering.ForceEnable, QualitySettings.anisotropicFiltering);
		}

		[Fact]
		public void SceneChanges_GoSceneButtonQueuesTheHopAndTheLoadingSceneLoadsIt()
		{
			List<string> loads = Host();
			Make("SceneHopper", typeof(SceneHopper));
			GoSceneButton go = Button<GoSceneButton>();
			go.destinationScene = "LevelSetNavigation";
			// The second press does not add a second hop: only one loading scene and one
			// destination are recorded.
			go.doAction();
			go.doAction();
			Engine.Step(0.1f);
			Assert.Equal(new[] { "SceneHopper", "LevelSetNavigation" }, loads);

			// without a SceneHopper object the button loads its scene itself
			Button<GoSceneButton>().doAction();
			Assert.Equal("navigation", Application.loadedLevelName);
		}

		[Fact]
		public void SceneNavigator_HopsThroughTheLoadingSceneIgnoringCallsMeanwhile()
		{
			List<string> loads = Host(name => { if (name == "B") Make("helper", typeof(SceneHopperHelper)); });
			SceneNavigator navigator = SceneNavigator.GetInstance();
			// The first call waits 0.5 s, and the second call, made while it is pending, is
			// dropped. So nothing loads by 0.4 s, and by 0.7 s only the hop to A has happened.
			navigator.loadScene("A", 0.5f);
			navigator.loadScene("C");
			Engine.Run(0.4f);
			Assert.Empty(loads);
			Engine.Run(0.3f);
			Assert.Equal(new[] { "SceneHopper", "A" }, loads);
			// isLoading stays true until sceneLoadingComplete is called.
			Assert.True(navigator.isLoading);
			navigator.sceneLoadingComplete();
			Assert.False(navigator.isLoading);

			// SceneHopperHelper does the loading scene's part too; a second loading scene start has nothing queued
			navigator.loadScene("B");
			Engine.Step(0.1f);
			Engine.Step(0.1f);
			// The helper made in B has already finished the hop, so this extra completion call
			// finds nothing queued and loads nothing more.
			navigator.loadingSceneComplete();
			Assert.Equal(new[] { "SceneHopper", "A", "SceneHopper", "B" }, loads);
		}

		[Fact]
		public void MainMenuButtons_PlayByTouchGoesToNavigationOthersOpenLinksQuitAndDashboards()
		{
			List<string> loads = Host();
			GameObject camera = Make("InterfaceCamera", typeof(Camera), typeof(RayCastManager));
			Make("_MainMenu", typeof(InteractiveScene));
			MainPlayButton play = Button<MainPlayButton>("play");
			play.transform.position = new Vector3(0, 0, 10);
			// The play button sits at the middle of the view on layer 10, where a touch at the
			// screen centre (240, 160) reaches it through the interface camera's RayCastManager.
			play.gameObject.layer = 10;
			Engine.Run(0.2f);
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(240, 160) } };
			Engine.Step(0.1f);
			// The button turns on at the touch's start and acts only when the touch ends, two
			// steps later.
			Assert.True(play.isOn);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(240, 160) } };
			Engine.Step(0.1f);
			Engine.Step(0.1f);
			Assert.Equal(new[] { "SceneHopper", "LevelSetNavigation" }, loads);

			Button<mainPlayButtonXmas>().doAction();
			Engine.Run(0.2f);
			// Index 3 follows the earlier pair and this press's own hop into the loading scene.
			Assert.Equal("LevelSetNavigation", loads[3]);
			Button<MoreGamesButton>().doAction();
			Assert.Equal("http://itunes.com/renrorel", Application.openedURL);
			// openedURL is cleared between presses so each assert sees only the last button's
			// value.
			Application.openedURL = null;
			Button<IWantItButton>().doAction();
			Assert.StartsWith("itms-apps://", Application.openedURL);
			Application.openedURL = null;
			Button<BannerScroller>().doAction();
			Assert.StartsWith("itms-apps://", Application.openedURL);
			Button<MoreInfoButton>().doAction();
			Button<MainGCButton>().doAction();
			Assert.Equal("achievements", OpenFeintManager.Instance.dashboard);
			Button<MainGCLeaderboard>().doAction();
			Assert.Equal("leaderboard:YOUR_LEADERBOARD_ID", OpenFeintManager.Instance.dashboard);
			// The quit flag is cleared first so that only ExitButton can set it.
			Application.quitRequested = false;
			Button<ExitButton>().doAction();
			Assert.True(Application.quitRequested);
		}

		// The music container and the two toggles, as each screen holds them.
		static (AudioSource, MusicControlButton, SoundControlButton) MusicScreen()
		{
			// Both music scripts share the container's one AudioSource, and both toggles share one
			// pair of on and off renderers.
			GameObject container = Make("_DefaultMusicContainer", typeof(AudioSource), typeof(MaintainHWMusic), typeof(MaintainMusic));
			container.audio.clip = new AudioClip();
			container.GetComponent<MaintainHWMusic>().myMusic = container.audio;
			container.GetComponent<MaintainMusic>().myMusic = container.audio;
			MusicControlButton music = Button<MusicControlButton>("music");
			SoundControlButton sound = Button<SoundControlButton>("sound");
			music.onTog = sound.onTog = Make("on", typeof(MeshRenderer)).renderer;
			music.offTog = sound.offTog = Make("off", typeof(MeshRenderer)).renderer;
			Engine.Step(0.1f);
			return (container.audio, music, sound);
		}

		[Fact]
		public void MusicAndSoundToggles_AreKeptAcrossScreensAndOnResume()
		{
			// Every load rebuilds a fresh music screen, so the off states seen after the load must
			// live outside the rebuilt objects.
			Host(name => MusicScreen());
			var (music, musicButton, soundButton) = MusicScreen();
			Assert.True(music.isPlaying);
			musicButton.doAction();
			soundButton.doAction();
			Assert.False(music.isPlaying);
			Assert.False(SoundControlButton.soundEnabled);

			Application.LoadLevel("LevelSelector");
			Engine.Step(0.1f);
			music = GameObject.Find("_DefaultMusicContainer").audio;
			Assert.False(music.isPlaying);
			Assert.True(GameObject.Find("off").renderer.enabled);
			Assert.False(SoundControlButton.soundEnabled);
			// Resuming with music turned off keeps it silent.
			music.gameObject.GetComponent<MaintainHWMusic>().OnApplicationPause(false);
			Assert.False(music.isPlaying);

			GameObject.Find("music").GetComponent<MusicControlButton>().doAction();
			GameObject.Find("sound").GetComponent<SoundControlButton>().doAction();
			Assert.True(music.isPlaying);
			Assert.True(SoundControlButton.soundEnabled);
			// Turning music back on stores 1 under UseMusicToggle.
			Assert.Equal(1, PlayerPrefs.GetInt("UseMusicToggle"));
			music.Stop();
			// With hasOver12 set, a pause and resume restarts the stopped music and stores 1 under
			// askRR.
			PlayerPrefs.SetString("hasOver12", "yes");
			music.gameObject.SendMessage("OnApplicationPause", true);
			music.gameObject.SendMessage("OnApplicationPause", false);
			Assert.True(music.isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("askRR"));
		}

		// A screen run by MonsterBlocks (navigation or level select), as the scene holds it; the sky and interface proxies
		// report their parts.
		static GameObject BlocksScene(SceneType type, string rest)
		{
			// The main camera starts at (0, 4, -20), and the default ball is parked at y -500 out
			// of the way. The interface camera rides on the main camera at its origin and hands
			// swipes to the ThumbSlider. One sound object serves every sound slot.
			GameObject camera = Make("_MainCamera", typeof(Camera));
			Make("Point light", typeof(Light));
			LevelSettings settings = Make("_Settings", typeof(LevelSettings)).GetComponent<LevelSettings>();
			settings.sceneType = type;
			settings.interactiveViewTransform = camera.transform;
			settings.useMainSceneRayCast = type == SceneType.SELECT;
			camera.transform.position = new Vector3(0, 4, -20);
			settings.defaultBall = Make("ball", typeof(SphereCollider), typeof(Rigidbody));
			settings.defaultBall.transform.position = new Vector3(0, -500, 0);
			GameObject ui = Make("InterfaceCamera", typeof(Camera), typeof(RayCastManager));
			ui.transform.parent = camera.transform;
			ui.transform.localPosition = Vector3.zero;
			ui.GetComponent<RayCastManager>().swipeController = Make("ThumbSliderObject", typeof(ThumbSlider));
			Make("_topStarDisplay", typeof(TextDisplay));
			GameObject sounds = Make("sounds", typeof(AudioSource), typeof(SoundDescription));
			sounds.audio.clip = new AudioClip();
			SoundDescription voice = sounds.GetComponent<SoundDescription>();
			voice.hitSound = voice.openSound = voice.spitSound = voice.scareSound = sounds.audio;
			GameObject engine = Make("_GameEngine", typeof(BlockManager), typeof(MonsterBlocks));
			BlockManager blocks = engine.GetComponent<BlockManager>();
			blocks.hitSounds = blocks.voiceSounds = blocks.chirpSounds = sounds;
			Make("sky", typeof(GameSkyProxy));
			new GameObject("interface").AddComponent<GameInterfaceProxy>().skipLoad = true;
			// The named controller is added to an inactive holder, so the caller can set its
			// fields before SetActive(true) starts it.
			GameObject holder = new GameObject(rest);
			holder.SetActive(false);
			holder.AddComponent(rest);
			return holder;
		}

		static void Ready()
		{
			// 1.3 seconds lets the screen finish laying out its blocks before the asserts.
			Engine.Run(1.3f, 0.1f);
		}

		static ZoneDescription[] Navigation()
		{
			GameObject nav = BlocksScene(SceneType.NAVIGATION, "NavigationController");
			nav.GetComponent<NavigationController>().levelSetBlock = (GameObject) Resources.Load("LevelData/LevelSetBlock");
			Make("_GameNavButtons", typeof(GameNavButtonsProxy));
			nav.SetActive(true);
			Ready();
			// One ZoneDescription exists for each grade thumbnail the navigation screen made.
			return (ZoneDescription[]) UnityEngine.Object.FindObjectsOfType(typeof(ZoneDescription));
		}

		static void Stars(int set, int levels, int stars)
		{
			// Writes the key <level name>_stars for the first levels entries of the set. For
			// example, Stars(0, 10, 3) gives grade 1 ten levels at 3 stars, which is 30 stars or
			// 10 of 20 levels.
			UnityScript.Lang.Array names = ((LevelSet) LevelManager.GetInstance().sets[set]).levels;
			for (int i = 0; i < levels; i++) PlayerPrefs.SetInt(((Level) names[i]).name + "_stars", stars);
		}

		static void Touch(TouchPhase phase, float x, float dx = 0, float y = 160)
		{
			// The touch lasts one 0.1 s step and is then removed, so the next step sees no finger
			// unless another Touch call follows.
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0) } };
			Engine.Step(0.1f);
			Input.touches = new Touch[0];
		}

		[Fact]
		public void GradeNavigation_ThumbnailsPerGradeSlideEnablesItsMonsterAndAHitOpensItsLevels()
		{
			List<string> loads = Host();
			Stars(0, 10, 3);
			ZoneDescription[] zones = Navigation();
			// Five thumbnails are shown: grade 1 counts 10 of its 20 levels, grade 3 reports
			// locked, and the fifth reads Coming Soon.
			Assert.Equal(5, zones.Length);
			Assert.Equal("grade 1", zones[0].display1.displayText);
			Assert.Equal("10/20", zones[0].display2.displayText);
			Assert.Equal("A Brave Effort", zones[0].display3.displayText);
			Assert.Equal("0/20", zones[1].display2.displayText);
			Assert.Equal("grade 3 locked", zones[2].displayLocked1.displayText);
			Assert.Equal("complete grade 2 to unlock", zones[2].displayLocked2.displayText);
			Assert.Equal("Coming Soon", zones[4].display2.displayText);
			NavigationBlock[] monsters = (NavigationBlock[]) UnityEngine.Object.FindObjectsOfType(typeof(NavigationBlock));
			// Only the first grade's monster is dynamic, and the rest are kinematic.
			Assert.Equal(new[] { false, true, true, true, true }, Array.ConvertAll(monsters, m => m.rigidbody.isKinematic));

			// A leftward drag of 300 pixels moves on one grade. It stores 2 under lastViewZone,
			// makes only the second monster dynamic and settles the camera at x -16.
			Touch(TouchPhase.Began, 400);
			Touch(TouchPhase.Moved, 350, -50);
			Touch(TouchPhase.Moved, 100, -250);
			Touch(TouchPhase.Ended, 100);
			Assert.Equal(2, PlayerPrefs.GetInt("lastViewZone"));
			Assert.Equal(new[] { true, false, true, true, true }, Array.ConvertAll(monsters, m => m.rigidbody.isKinematic));
			Engine.Run(1f, 0.1f);
			Transform view = GameObject.Find("_MainCamera").transform;
			Assert.Equal(-16, view.position.x, 3);

			// a finger put down while the view snaps back holds it where it is
			Touch(TouchPhase.Began, 240);
			// The finger is dragged right and lifted, then put down again at 380 while the view
			// snaps back. Four stationary frames leave the camera where it was, and after release
			// it settles at -16 again.
			Touch(TouchPhase.Moved, 260, 20);
			Touch(TouchPhase.Moved, 379, 119);
			Touch(TouchPhase.Ended, 379);
			Touch(TouchPhase.Moved, 380, 20);
			Touch(TouchPhase.Stationary, 380);
			float held = view.position.x;
			for (int i = 0; i < 4; i++) Touch(TouchPhase.Stationary, 380);
			Assert.Equal(held, view.position.x, 3);
			Touch(TouchPhase.Ended, 380);
			Engine.Run(1f, 0.1f);
			Assert.Equal(-16, view.position.x, 3);

			// A tap at the centre fires a Projectile. Its collision with the second monster is
			// sent by hand, which opens set 1 and hops to LevelSelector.
			Touch(TouchPhase.Began, 240);
			Touch(TouchPhase.Ended, 240);
			Projectile ball = (Projectile) UnityEngine.Object.FindObjectOfType(typeof(Projectile));
			ball.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { otherCollider = monsters[1].collider } } });
			Engine.Run(1f, 0.1f);
			Assert.Equal(1, LevelManager.GetInstance().currentSetId);
			LevelManager.GetInstance().currentSetId = 0;
			Assert.Equal(new[] { "SceneHopper", "LevelSelector" }, loads);
		}

		/// <summary>
		/// Finds the camera by name and taps the target's object through it.
		/// </summary>
		static void Tap(Component target, string camera = "_MainCamera") { Tap(GameObject.Find(camera).camera, target.gameObject); }

		[Fact]
		public void LevelSelect_LaysOutTheGradesLevelsWithTheirStatusAndATouchLoadsAnOpenOne()
		{
			List<string> loads = Host();
			ScoreData2.GetInstance().scoreMode = ScoreMode.STARS;
			// The second call overwrites level 1, leaving level 1 at 3 stars and level 2 at 1
			// star.
			Stars(0, 2, 1);
			Stars(0, 1, 3);
			Transform prefab = ((GameObject) Resources.Load("LevelData/LevelSelectBlock")).transform;
			GameObject drawer = BlocksScene(SceneType.SELECT, "LevelBlockDrawer");
			drawer.GetComponent<LevelBlockDrawer>().block = prefab;
			drawer.SetActive(true);
			Ready();
			LevelSelectBlock[] blocks = (LevelSelectBlock[]) UnityEngine.Object.FindObjectsOfType(typeof(LevelSelectBlock));
			// Reversed so that index 0 is level 1 and index 19 is level 20.
			Array.Reverse(blocks);
			Assert.Equal(20, blocks.Length);
			Assert.Equal(new Vector3(4, 7, 2.44f), blocks[0].transform.position);
			Assert.Equal(new Vector3(-4, 1, 2.44f), blocks[19].transform.position);
			Assert.Equal("20", blocks[19].levelDisplayNumber.displayText);
			// Levels 1 and 2 show their stars, level 3 is open but unplayed, and levels 4 and 5
			// are locked.
			Assert.Equal(new[] { ">>>", "><<", ",,,", "?", "?" }, Array.ConvertAll(blocks[..5], b => b.levelDisplayStatus.displayText));
			Assert.True(blocks[0].completeSkin.enabled);
			Assert.True(blocks[2].offSkin.enabled);
			Assert.True(blocks[3].lockedSkin.enabled);

			// Tapping locked level 4 loads nothing. Open level 3 hops to Level3_Easy3 and sets the
			// zero-based currentLevelId to 2.
			Tap(blocks[3]);
			Assert.Empty(loads);
			Tap(blocks[2]);
			Engine.Step(0.1f);
			Assert.Equal(new[] { "SceneHopper", "Level3_Easy3" }, loads);
			Assert.Equal(2, LevelManager.GetInstance().currentLevelId);
			LevelManager.GetInstance().currentLevelId = 0;
			ScoreData2.GetInstance().scoreMode = ScoreMode.HARDCORE;

			// a grade of four columns: blocks a quarter larger, evenly spread about the middle
			LevelManager.GetInstance().GetCurrentLevelSet().displayColumns = 4;
			drawer = new GameObject("drawer");
			drawer.SetActive(false);
			drawer.AddComponent<LevelBlockDrawer>().block = prefab;
			drawer.SetActive(true);
			LevelManager.GetInstance().GetCurrentLevelSet().displayColumns = 5;
			blocks = (LevelSelectBlock[]) UnityEngine.Object.FindObjectsOfType(typeof(LevelSelectBlock));
			// 20 levels in 4 columns make 5 rows. Ends at -3.75 to 3.75 and at y 1 to 11 mean even
			// steps of 2.5 both ways.
			Assert.Equal(new Vector3(-3.75f, 1, 2.44f), blocks[0].transform.position);
			Assert.Equal(new Vector3(3.75f, 11, 2.44f), blocks[19].transform.position);
			Assert.Equal(1.25f * prefab.localScale, blocks[0].transform.localScale);
		}

		// A level's after-level buttons, as its scene holds them.
		static void LevelScreen()
		{
			Make("_Settings", typeof(LevelSettings));
			Make("SceneHopper", typeof(SceneHopper));
			Button<NextButton>("next");
			Button<RestartButton>("restart");
			// An empty hideTypes keeps the menu button shown in every scene type.
			Button<MenuButton>("menu").hideTypes = new SceneType[0];
			Button<SkipButton>("skip");
			Button<SkipWithTokensButton>("skipWithTokens");
		}

		static void Press(string button)
		{
			// Presses the button directly and then gives the hop 0.4 s to finish.
			GameObject.Find(button).GetComponent<RollOverButton>().doAction();
			Engine.Run(0.4f, 0.1f);
		}

		[Fact]
		public void AfterALevel_NextRestartMenuAndSkipsGoWhereTheirCodeSays()
		{
			// Every load rebuilds the after-level buttons. Starting from level id 4, Next goes to
			// Level6_Arches and Restart reloads it.
			Host(name => LevelScreen());
			CurrencyManager.GetInstance().isEnabled = true;
			LevelManager levels = LevelManager.GetInstance();
			levels.currentLevelId = 4;
			Application.LoadLevel("Level5_SmallTower");
			Engine.Step(0.1f);
			Press("next");
			Assert.Equal("Level6_Arches", Application.loadedLevelName);
			Press("restart");
			Assert.Equal("Level6_Arches", Application.loadedLevelName);
			// Skip asks for confirmation in IntermediateWindow. Confirming moves to id 6, unlocks
			// that level and leaves 4 tokens.
			Press("skip");
			Tap(GameObject.Find("IntermediateWindow/Confirm").transform, "IntermediateWindow/windowCamera");
			Engine.Run(0.4f, 0.1f);
			Assert.Equal("Level7_Pyramid", Application.loadedLevelName);
			Assert.Equal(6, levels.currentLevelId);
			Assert.Equal(4, CurrencyManager.GetInstance().GetAmount());
			Assert.True(ScoreData2.GetInstance().isLevelUnlocked(levels.GetCurrentLevel()));
			Press("menu");
			Assert.Equal("LevelSelector", Application.loadedLevelName);

			// Id 19 is the last level of grade 1. Skipping with tokens goes to navigation in set
			// 1, unlocks zone 1 and leaves 2 tokens.
			levels.currentLevelId = 19;
			Press("skipWithTokens");
			Tap(GameObject.Find("IntermediateWindow/Confirm").transform, "IntermediateWindow/windowCamera");
			Engine.Run(0.4f, 0.1f);
			Assert.Equal("LevelSetNavigation", Application.loadedLevelName);
			Assert.Equal(1, levels.currentSetId);
			Assert.True(ScoreData2.GetInstance().isZoneUnlocked(1));
			Assert.Equal(2, CurrencyManager.GetInstance().GetAmount());
			// Next from the last level of set 1 moves to set 2 and stores 3 under lastViewZone.
			levels.currentLevelId = 19;
			Press("next");
			Assert.Equal("LevelSetNavigation", Application.loadedLevelName);
			Assert.Equal(2, levels.currentSetId);
			Assert.Equal(3, PlayerPrefs.GetInt("lastViewZone"));

			// Spending 1 of the 2 tokens leaves too few to skip, so the token book window opens
			// instead.
			CurrencyManager.GetInstance().SpendCurrency(1);
			Press("skip");
			Assert.Equal("BuyTokenBookTapjoy", WindowSystem.GetInstance().currentWindow.name);
			// the last level of grade 4: nothing to skip to, so straight on to navigation
			levels.currentSetId = 3;
			levels.currentLevelId = 24;
			Press("skipWithTokens");
			// At the last grade the skip moves the set on to 4.
			Assert.Equal(4, levels.currentSetId);
			levels.currentSetId = levels.currentLevelId = 0;
		}

		[Fact]
		public void LevelManager_NextPreviousAndEndOfSetEdges()
		{
			LevelManager levels = LevelManager.GetInstance();
			Assert.Equal(5, levels.sets.length);
			Assert.False(((LevelSet) levels.sets[4]).isPlayable);
			// Level 0 of the first set has no previous level. In set 1, level 0's previous level
			// is the last of set 0, and its total id of 20 counts set 0's 20 levels.
			Assert.Null(levels.GetPreviousLevel(0));
			Assert.Equal("Level1_Training1", levels.GetPreviousLevel(1).name);
			levels.currentSetId = 1;
			Assert.Equal("Level20_Kaboom", levels.GetPreviousLevel(0).name);
			Assert.Equal(20, levels.GetTotalLevelId());
			levels.currentLevelId = 19;
			Assert.True(levels.IsEndOfSet());
			Assert.Equal("Level41_RulerBarriers", levels.GetNextLevel().name);
			// At the end of a set, IncrementLevel leaves currentLevelId at 19.
			levels.IncrementLevel();
			Assert.Equal(19, levels.currentLevelId);
			Assert.Equal("Level60_TheSwitchMesh", levels.GetLastLevelInSet(2).name);
			Assert.Null(levels.GetLastLevelInSet(-1));
			levels.currentSetId = 4;
			// Set 4 has no next set, and IncrementSet leaves the id at 4.
			Assert.Null(levels.GetNextSet());
			levels.IncrementSet();
			Assert.Equal(4, levels.currentSetId);
			levels.currentSetId = levels.currentLevelId = 0;
		}

		[Fact]
		public void TotalsOnScreen_StarDisplayAndDisplayTotalStarsInBothModes()
		{
			Stars(0, 10, 3);
			ScoreData2.GetInstance().scoreMode = ScoreMode.STARS;
			TextDisplay[] texts = Totals();
			// In STARS mode ten levels at 3 stars give 30 of grade 1's 60 stars. The full-amount
			// display adds the overall total.
			Assert.Equal(new[] { "30>", "total>30/255", "Grade 1 >30/60" }, Array.ConvertAll(texts, t => t.displayText));
			ScoreData2.GetInstance().scoreMode = ScoreMode.HARDCORE;
			texts = Totals();
			// In HARDCORE mode the star display is empty and both totals count completed levels,
			// so displayFullAmount makes no difference here.
			Assert.Equal(new[] { "", "Grade 1 = 10/20", "Grade 1 = 10/20" }, Array.ConvertAll(texts, t => t.displayText));
		}

		static TextDisplay[] Totals()
		{
			// The first text is driven by StarDisplay, the second by a full-amount
			// DisplayTotalStars and the third by a default one. One step fills all three.
			TextDisplay[] texts = { Make("stars", typeof(TextDisplay)).GetComponent<TextDisplay>(), Make("total", typeof(TextDisplay)).GetComponent<TextDisplay>(), Make("grade", typeof(TextDisplay)).GetComponent<TextDisplay>() };
			Make("starDisplay", typeof(StarDisplay)).GetComponent<StarDisplay>().starDisplay = texts[0];
			DisplayTotalStars total = Make("totalStars", typeof(DisplayTotalStars)).GetComponent<DisplayTotalStars>();
			total.myText = texts[1];
			total.displayFullAmount = true;
			Make("gradeStars", typeof(DisplayTotalStars)).GetComponent<DisplayTotalStars>().myText = texts[2];
			Engine.Step(0.1f);
			return texts;
		}

		[Fact]
		public void ScoreData2_UnlocksPlayableZonesByStarsOrPurchaseAndCountsCompletion()
		{
			ScoreData2 data = ScoreData2.GetInstance();
			DisplayAchievement popUp = Make("DisplayAchievement", typeof(DisplayAchievement)).GetComponent<DisplayAchievement>();
			Stars(0, 10, 3);
			// The 30 stars of grade 1 open zones 0 and 1 without queuing any pop-up.
			data.updateUnlockZones();
			// the coming-soon grade (-1 stars to unlock) is not playable: stars never open it
			Assert.Equal(new[] { true, true, false, false, false }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, data.isZoneUnlocked));
			Assert.Equal(0, popUp.myQueue.length);
			// A purchase unlock stores 1 under zone2_unlockalllevels and queues one pop-up.
			data.unlockZone(2, true);
			Assert.True(data.isZoneUnlocked(2));
			Assert.Equal(1, PlayerPrefs.GetInt("zone2_unlockalllevels"));
			Assert.Equal(1, popUp.myQueue.length);
			data.lockZone(2);
			Assert.False(data.isZoneUnlocked(2));
			// Zone 9 lies past the five sets and gets a lock limit of 9999.
			Assert.Equal(9999, data.getLockLimit(9));

			Assert.Equal(new[] { 0, 0 }, Array.ConvertAll(new[] { 4, 9 }, data.getZoneCompletionStatus));
			Assert.Equal(new[] { 0, 0 }, Array.ConvertAll(new[] { 4, 9 }, data.getZoneCompletionStatusStars));
			// Completing zones 0 to 3 is enough for getAllZonesCompleted, without the coming-soon
			// zone.
			for (int zone = 0; zone < 4; zone++) data.setZoneComplete(zone);
			Assert.True(data.getAllZonesCompleted());
		}

		[Fact]
		public void UnlockAGradeWithTokens_TokenBookWhenShortThenConfirmSpendsThemAndOpensTheThumbnail()
		{
			Host();
			ScoreData2.GetInstance().scoreMode = ScoreMode.STARS;
			CurrencyManager.GetInstance().isEnabled = true;
			PlayerPrefs.SetInt("lastViewZone", 3);
			ZoneDescription grade3 = Navigation()[2];
			Assert.Equal("75>", grade3.lockText.displayText);
			Assert.Equal("earn 75 > or use 20 ?", grade3.displayLocked2.displayText);
			Assert.Equal("20a", grade3.tokenText.displayText);
			// With too few tokens the unlock button stays hidden.
			Assert.False(grade3.unlockButton.gameObject.active);
			Engine.Run(2.5f, 0.1f);
			// After 2.5 s, tapping the get-more-coins button opens the token book.
			Tap(grade3.getMoreCoinsButton, "InterfaceCamera");
			Assert.Equal("BuyTokenBookTapjoy", WindowSystem.GetInstance().currentWindow.name);
			WindowSystem.GetInstance().closeWindow();

			CurrencyManager.GetInstance().AddCurrency(20);
			// With 20 tokens added the shortfall is gone, so get-more-coins hides.
			Assert.False(grade3.getMoreCoinsButton.gameObject.active);
			Tap(grade3.unlockButton, "InterfaceCamera");
			Assert.Equal("Spend 20 Monster Tokens to unlock Grade 3?", Message());
			Tap(GameObject.Find("IntermediateWindow/Confirm").transform, "IntermediateWindow/windowCamera");
			// 6 tokens remain after spending 20 from an amount raised by 20, so the case began
			// with 6.
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			Assert.True(ScoreData2.GetInstance().isZoneUnlocked(2));
			Assert.Equal(">0/60", grade3.display2.displayText);
			Assert.False(grade3.unlockButton.gameObject.active);
			// The unlocked grade shows 0 of its 60 stars, and its monster turns dynamic.
			Assert.False(grade3.navBlockScript.rigidbody.isKinematic);
			ScoreData2.GetInstance().scoreMode = ScoreMode.HARDCORE;
		}
	}
}
