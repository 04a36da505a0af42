using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Level1_Training1 as the host builds it (examples/Host/LevelScene.cs), played through the game's scripts.</summary>
	public class LevelPlayTests : Scene, IDisposable
	{
		static LevelScene Play(ScoreMode mode)
		{
			ScoreData2.GetInstance().scoreMode = mode;
			return LevelScene.Load();
		}

		void IDisposable.Dispose()
		{
			ScoreData2.GetInstance().scoreMode = ScoreMode.HARDCORE;
			Dispose();
		}

		static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }

		[Fact]
		public void PlayALevel_ToAWin_SavesStarsAndBestShotsAndShowsTheBook()
		{
			PlayerPrefs.SetInt("Level1_Training1_shots", 5);
			LevelScene level = Play(ScoreMode.HARDCORE);
			foreach (GameObject monster in level.monsters)
			{
				level.Shoot(monster);
				Assert.Contains(monster.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
				Engine.Run(0.5f);
			}
			Engine.Run(3);

			Assert.Equal(3, PlayerPrefs.GetInt("Level1_Training1_stars"));
			Assert.Equal(2, PlayerPrefs.GetInt("Level1_Training1_shots"));
			InGameBookController book = level.Book;
			Assert.Equal("   complete >", book.titleDisplay.displayText);
			Assert.Equal("LEVEL 1", book.levelTitleDisplay.displayText);
			Assert.Equal("balls fired = 2", book.smallText1.displayText);
			Assert.Equal("your best = 2", book.smallText2.displayText);
			Assert.True(book.newBestDisplay.enabled);
			Assert.True(book.nextButton.gameObject.active && book.replayButton.gameObject.active && !book.skipWithTokensButton.gameObject.active);
			Near(new Vector3(-2.25f, -0.5f, 10), book.transform.position);
		}

		[Fact]
		public void LoseALevel_WhenAHomeworkBlockFallsInHardcore_ShowsTheFailTextAndSkipOrNext()
		{
			foreach (int earlierStars in new[] { 0, 2 })
			{
				Engine.Reset();
				PlayerPrefs.SetInt("Level1_Training1_stars", earlierStars);
				LevelScene level = Play(ScoreMode.HARDCORE);
				level.Shoot(level.homework);
				Engine.Run(2);

				InGameBookController book = level.Book;
				Assert.Equal("You got an F", book.titleDisplay.displayText);
				Assert.True(book.ohnoDisplay.active);
				Assert.Equal(earlierStars == 0, book.skipWithTokensButton.gameObject.active);
				Assert.Equal(earlierStars > 0, book.nextButton.gameObject.active);
				Assert.Equal(earlierStars, PlayerPrefs.GetInt("Level1_Training1_stars"));
				Assert.False(PlayerPrefs.HasKey("Level1_Training1_shots"));
			}
		}

		[Fact]
		public void StarDisplay_InStarsMode_ShowsTheHomeworkStarsAndTheLoss()
		{
			LevelScene level = Play(ScoreMode.STARS);
			TextDisplay top = GameObject.Find("_topStarDisplay").GetComponent<TextDisplay>();
			Assert.Equal(">", top.displayText);

			level.Knock(level.homework);
			Engine.Step(1f / 30);
			Assert.Equal("<", top.displayText);
			Assert.Equal("=1<", GameObject.Find("starloss").GetComponent<TextDisplay>().displayText);
			GameObject star = GameObject.Find("BadStar(Clone)");
			Engine.Run(2.05f);
			Near(new Vector3(4.17f, 45, 134), star.transform.position);
			Engine.Run(0.2f);
			Assert.False(star);
			Assert.Equal("You got an F", level.Book.titleDisplay.displayText);
			Assert.Equal("<", level.Book.startDisplay.displayText);
			Assert.False(level.Book.ohnoDisplay.active);
		}

		[Fact]
		public void TouchInput_OnAButtonReachesItsAction_OnEmptySpaceGoesToTheShooter()
		{
			LevelScene level = Play(ScoreMode.HARDCORE);
			level.Tap(new Vector2(20, 300));
			Assert.Single(LevelScene.Balls());

			level.Knock(level.homework);
			Engine.Run(2);
			Vector3 replay = level.interfaceCamera.WorldToScreenPoint(level.Book.replayButton.transform.position);
			level.Tap(new Vector2(replay.x, replay.y));
			Assert.Equal("SceneHopper", Application.loadedLevelName);
			Assert.Equal("Level1_Training1", SceneNavigator.GetInstance().nextScene);
		}
	}
}
