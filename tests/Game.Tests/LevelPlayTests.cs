/*
 * Plays the Level1_Training1 scene through its own scripts and checks the results. Each case first
 * writes a score mode into the ScoreData2 singleton and loads the scene, then drives it by
 * shooting, knocking, tapping or clicking. Simulated time moves on through Engine.Run and
 * Engine.Step, and the case then reads back PlayerPrefs keys and the texts and buttons of the
 * after-level book. The score mode is shared global state, so disposal puts it back to HARDCORE
 * before the scene's own cleanup runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Level1_Training1 as the host builds it (examples/Host/LevelScene.cs), played through the game's scripts.</summary>
	public class LevelPlayTests : Scene, IDisposable
	{
		/// <summary>
		/// The mode is written before the load, so the scene is built under it.
		/// </summary>
		static LevelScene Play(ScoreMode mode)
		{
			ScoreData2.GetInstance().scoreMode = mode;
			return LevelScene.Load();
		}

		/// <summary>
		/// Restores HARDCORE so a STARS case does not carry its mode into the next case, then runs
		/// the scene's own Dispose.
		/// </summary>
		void IDisposable.Dispose()
		{
			ScoreData2.GetInstance().scoreMode = ScoreMode.HARDCORE;
			Dispose();
		}

		/// <summary>
		/// Tolerance is 0.01 world units, and the failure message shows the actual position.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }

		[Fact]
		public void PlayALevel_ToAWin_SavesStarsAndBestShotsAndShowsTheBook()
		{
			// A stored best of 5 shots lets the two-shot win below count as a new best, which
			// lowers the key to 2 and turns on newBestDisplay.
			PlayerPrefs.SetInt("Level1_Training1_shots", 5);
			LevelScene level = Play(ScoreMode.HARDCORE);
			// Each monster is shot in turn and must start a sound of its own, with half a second
			// between shots.
			foreach (GameObject monster in level.monsters)
			{
				level.Shoot(monster);
				Assert.Contains(monster.GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
				Engine.Run(0.5f);
			}
			// Three more seconds let the last monster finish before the win is read.
			Engine.Run(3);

			// the balls are tagged as ghost and growing blocks look for
			Assert.All(LevelScene.Balls(), ball => Assert.Equal("Ball", ball.tag));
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
			// With 0 earlier stars the fail book offers skip-with-tokens, and with 2 it offers
			// Next. In both passes the stored stars are left as they were and no shots key is
			// written. Engine.Reset clears the previous pass first.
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

			// the last level of grade 4: the coming-soon grade after it has no level, so there is no Next
			Engine.Reset();
			LevelScene last = Play(ScoreMode.HARDCORE);
			// The ids are changed after the load but before the shot, and are zeroed again before
			// the asserts, so a failing assert cannot leave them changed.
			LevelManager.GetInstance().currentSetId = 3;
			LevelManager.GetInstance().currentLevelId = 24;
			last.Shoot(last.homework);
			Engine.Run(2);
			LevelManager.GetInstance().currentSetId = LevelManager.GetInstance().currentLevelId = 0;
			Assert.Equal("You got an F", last.Book.titleDisplay.displayText);
			Assert.False(last.Book.nextButton.gameObject.active || last.Book.skipWithTokensButton.gameObject.active);
		}

		[Fact]
		public void StarDisplay_InStarsMode_ShowsTheHomeworkStarsAndTheLoss()
		{
			LevelScene level = Play(ScoreMode.STARS);
			TextDisplay top = GameObject.Find("_topStarDisplay").GetComponent<TextDisplay>();
			Assert.Equal(">", top.displayText);

			level.Knock(level.homework);
			// One frame at 30 frames a second is enough for the star displays to react to the
			// knock.
			Engine.Step(1f / 30);
			Assert.Equal("<", top.displayText);
			Assert.Equal("=1<", GameObject.Find("starloss").GetComponent<TextDisplay>().displayText);
			GameObject star = GameObject.Find("BadStar(Clone)");
			// After 2.05 s the bad star is at its checked spot, and 0.2 s later it is gone.
			Engine.Run(2.05f);
			Near(new Vector3(4.17f, 45, 134), star.transform.position);
			Engine.Run(0.2f);
			Assert.False(star);
			Assert.Equal("You got an F", level.Book.titleDisplay.displayText);
			Assert.Equal("<", level.Book.startDisplay.displayText);
			Assert.False(level.Book.ohnoDisplay.active);
		}

		// The mouse at the point, a frame for each state of its button.
		static void Mouse(Vector2 at, params bool[] held)
		{
			// Each entry is one frame: true adds mouse button 0, and false clears every held
			// button.
			Input.mousePosition = at;
			foreach (bool down in held)
			{
				if (down) Input.mouseButtons.Add(0); else Input.mouseButtons.Clear();
				Engine.Step(1f / 30);
			}
		}

		[Fact]
		public void TouchInput_OnAButtonReachesItsAction_OnEmptySpaceGoesToTheShooter()
		{
			LevelScene level = Play(ScoreMode.HARDCORE);
			// A tap at (20, 300) hits no button, so the shooter fires exactly one ball.
			level.Tap(new Vector2(20, 300));
			Assert.Single(LevelScene.Balls());

			// the mouse: a click held a frame fires a ball; a drag turns the view from where it became a swipe
			Mouse(new Vector2(240, 160), true, true, false);
			// The click held two frames and then released adds the second ball.
			Assert.Equal(2, LevelScene.Balls().Length);
			Mouse(new Vector2(100, 160), true, true);
			Mouse(new Vector2(105, 160), true);
			Mouse(new Vector2(120, 160), true);
			Mouse(new Vector2(168, 160), true, false);
			// The swipe counts from x 120 to 168, which is 48 pixels. At 180 per 480-pixel screen
			// width that gives a rotation of 18, checked to 3 places.
			Assert.Equal(48 * 180f / 480, GameObject.Find("ThumbSliderObject").GetComponent<ThumbSlider>().viewRotation, 3);
			// The drag turns the view only, so the ball count stays at 2.
			Assert.Equal(2, LevelScene.Balls().Length);

			level.Knock(level.homework);
			Engine.Run(2);
			// The replay button's world position is mapped through the interface camera to screen
			// pixels and clicked there. This goes through the loading scene with Level1_Training1
			// queued as the next scene.
			Vector3 replay = level.interfaceCamera.WorldToScreenPoint(level.Book.replayButton.transform.position);
			Mouse(new Vector2(replay.x, replay.y), true, false);
			Assert.Equal("SceneHopper", Application.loadedLevelName);
			Assert.Equal("Level1_Training1", SceneNavigator.GetInstance().nextScene);
		}
	}
}
