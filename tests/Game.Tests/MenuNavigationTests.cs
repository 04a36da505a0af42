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
			return Make(name, typeof(BoxCollider), typeof(AudioSource), typeof(T)).GetComponent<T>();
		}

		[Fact]
		public void StartTheGame_MainPersistentHopsToItsDestination()
		{
			List<string> loads = Host();
			MainPersistent main = Make("_MainPersistent", typeof(MainPersistent)).GetComponent<MainPersistent>();
			main.destination = "FirstScreenMainGame";
			Engine.Run(0.3f);

			Assert.Equal(new[] { "SceneHopper", "FirstScreenMainGame" }, loads);
			Assert.Equal("FirstScreenMainGame", Application.loadedLevelName);
			Assert.True(main);
			Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
			Assert.Equal("A Monster Ate My Homework", OpenFeintManager.Instance.appName);
			Assert.Equal(1, PlayerPrefs.GetInt("areActionsEnabled"));
			Assert.Equal(1, PlayerPrefs.GetInt("checkActionsEnabled"));
			Assert.NotNull(GameObject.Find("AndroidPurchaseManager"));
		}

		[Fact]
		public void SceneChanges_GoSceneButtonQueuesTheHopAndTheLoadingSceneLoadsIt()
		{
			List<string> loads = Host();
			Make("SceneHopper", typeof(SceneHopper));
			GoSceneButton go = Button<GoSceneButton>();
			go.destinationScene = "LevelSetNavigation";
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
			navigator.loadScene("A", 0.5f);
			navigator.loadScene("C");
			Engine.Run(0.4f);
			Assert.Empty(loads);
			Engine.Run(0.3f);
			Assert.Equal(new[] { "SceneHopper", "A" }, loads);
			Assert.True(navigator.isLoading);
			navigator.sceneLoadingComplete();
			Assert.False(navigator.isLoading);

			// SceneHopperHelper does the loading scene's part too; a second loading scene start has nothing queued
			navigator.loadScene("B");
			Engine.Step(0.1f);
			Engine.Step(0.1f);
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
			play.gameObject.layer = 10;
			Engine.Run(0.2f);
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(240, 160) } };
			Engine.Step(0.1f);
			Assert.True(play.isOn);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(240, 160) } };
			Engine.Step(0.1f);
			Engine.Step(0.1f);
			Assert.Equal(new[] { "SceneHopper", "LevelSetNavigation" }, loads);

			Button<mainPlayButtonXmas>().doAction();
			Engine.Run(0.2f);
			Assert.Equal("LevelSetNavigation", loads[3]);
			Button<MoreGamesButton>().doAction();
			Assert.Equal("http://itunes.com/renrorel", Application.openedURL);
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
			Application.quitRequested = false;
			Button<ExitButton>().doAction();
			Assert.True(Application.quitRequested);
		}

		// The music container and the two toggles, as each screen holds them.
		static (AudioSource, MusicControlButton, SoundControlButton) MusicScreen()
		{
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
			music.gameObject.GetComponent<MaintainHWMusic>().OnApplicationPause(false);
			Assert.False(music.isPlaying);

			GameObject.Find("music").GetComponent<MusicControlButton>().doAction();
			GameObject.Find("sound").GetComponent<SoundControlButton>().doAction();
			Assert.True(music.isPlaying);
			Assert.True(SoundControlButton.soundEnabled);
			Assert.Equal(1, PlayerPrefs.GetInt("UseMusicToggle"));
			music.Stop();
			PlayerPrefs.SetString("hasOver12", "yes");
			music.gameObject.SendMessage("OnApplicationPause", true);
			music.gameObject.SendMessage("OnApplicationPause", false);
			Assert.True(music.isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("askRR"));
		}
	}
}
