/*
 * Checks star totals and zone rules, the bitmap text layout, the confirm window that blocks level
 * taps, and queued achievement pop-ups with their token reward. Each test uses the fresh scene the
 * base class gives.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class WindowTextProgressTests : Scene
	{
		[Fact]
		public void ProgressRules_TotalsUnlockCompletionAndOldSaves()
		{
			ScoreData2 score = ScoreData2.GetInstance();
			Assert.Equal(255, score.getAllStarsTotal());
			// Zone 4 holds no stars, so the per-zone totals add up to 255.
			Assert.Equal(new[] { 60, 60, 60, 75, 0 }, new[] { 0, 1, 2, 3, 4 }.Select(score.getZoneStarsTotal));

			PlayerPrefs.SetInt("World1_level1_stars", 3);
			PlayerPrefs.SetInt("World4_level2_stars", 2);
			// Old World/level keys convert to named levels: World1 level1 becomes Level1_Training1
			// and is unlocked, and World4 level2 becomes Level62_SupersizeMe.
			score.convertOldStars();
			Assert.Equal(3, score.getStarsForLevel("Level1_Training1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Level1_Training1_unlock"));
			Assert.Equal(2, score.getStarsForLevel("Level62_SupersizeMe"));

			score.setZoneNearlyPerfect(0, 19);
			score.updateUnlockZones();
			Assert.Equal(59, score.getAllStarsAchieved());
			Assert.True(score.isZoneUnlocked(1));
			Assert.False(score.isZoneUnlocked(2));
			// Zone 0 reads 95 after 19 nearly perfect levels; zone 3 reads 4 but counts 0 stars.
			Assert.Equal(95, score.getZoneCompletionStatus(0));
			Assert.Equal(4, score.getZoneCompletionStatus(3));
			Assert.Equal(0, score.getZoneCompletionStatusStars(3));
			Assert.False(score.getAllZonesCompleted());
		}

		[Fact]
		public void BitmapText_OneQuadPerLetterPlacedByAlignmentAndKerning()
		{
			TextDisplay text = Make("text", typeof(TextDisplay)).GetComponent<TextDisplay>();
			text.kerning = 0.1f;
			// font metrics: a 0.58, b 0.62, n (space) 0.68, c 0.58 of 50 wide; letters run along -x
			float a = 29.1f, b = 31.1f, space = 34.1f, all = a + b + space + 29.1f;
			var expected = new[] {
				(TextChunkAlign.LEFT, 0f), (TextChunkAlign.RIGHT, all), (TextChunkAlign.CENTER, all / 2) };
			foreach (var (align, shift) in expected)
			{
				text.align = align;
				text.DrawText("ab c");
				SpriteDefinition[] letters = text.GetComponent<TextModel>().letters;
				Assert.Equal(new[] { "a", "b", "c" }, letters.Select(l => l.letter));
				// Each x is the shift minus the advances before the letter minus 14.5, half of a
				// 29-wide glyph. The space advances but gets no quad, so 3 quads make 12 vertices.
				float[] x = { shift - 14.5f, shift - a - 14.5f, shift - a - b - space - 14.5f };
				Assert.Equal(x, letters.Select(l => l.position.x), (p, q) => Math.Abs(p - q) < 1e-3f);
				Assert.Equal(12, text.GetComponent<MeshFilter>().mesh.vertices.Length);
			}

			// the font holds the glyphs the game draws: a star as wide as a letter, the slash and the full stop have cells
			text.DrawText("total>33/255.");
			SpriteDefinition[] glyphs = text.GetComponent<TextModel>().letters;
			// Glyph 5 is the '>', which is drawn as a star, and it advances 35.1.
			Assert.Equal(35.1f, glyphs[5].position.x - glyphs[6].position.x, 3);
			Vector2[] uv = text.GetComponent<MeshFilter>().mesh.uv;
			// The '>', '/' and '.' each have distinct UV corners, so they map to real cells in the
			// font.
			Assert.All(new[] { 5, 8, 12 }, i => Assert.NotEqual(uv[4 * i], uv[4 * i + 3]));
		}

		[Fact]
		public void ConfirmWindow_CallsBackAndClosesWhileInteractionIsLocked()
		{
			LevelScene level = LevelScene.Load();
			int confirmed = 0;
			foreach (string button in new[] { "Confirm", "Close" })
			{
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "Spend 2 Monster Tokens to skip this level?", () => confirmed++);
				GameObject window = WindowSystem.GetInstance().currentWindow;
				Assert.Equal("Spend 2 Monster Tokens to skip this level?", Message());
				int balls = LevelScene.Balls().Length;
				level.Tap(new Vector2(20, 300));
				// While the window is open, a tap on the level adds no ball.
				Assert.Equal(balls, LevelScene.Balls().Length);

				Tap(window.GetComponentInChildren(typeof(Camera)) as Camera, window.transform.Find(button).gameObject);
				// Unity's overloaded == reports a destroyed window as null.
				Assert.True(window == null);
				level.Tap(new Vector2(20, 300));
				Assert.Equal(balls + 1, LevelScene.Balls().Length);
			}
			// Only Confirm runs the callback; Close shuts the window without it.
			Assert.Equal(1, confirmed);
		}

		[Fact]
		public void Achievements_PopUpQueueAndGradeFullGivesFourTokensWithAWindow()
		{
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2);
			Engine.Step(0.1f);
			DisplayAchievement popUp = DisplayAchievement.GetInstance();
			Assert.Equal("Grade 2 unlocked", popUp.displayText.displayText);
			Assert.True(popUp.GetComponent<AudioSource>().isPlaying);
			Assert.True(popUp.GetComponentInChildren(typeof(MeshRenderer)).renderer.enabled);

			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL);
			// A second report is queued, so the pop-up keeps showing the first text, but its 4
			// tokens are credited at once: 6 + 4 = 10.
			Assert.Equal("Grade 2 unlocked", popUp.displayText.displayText);
			Assert.Equal(10, CurrencyManager.GetInstance().GetAmount());
			Assert.Equal("You have just earned 4 Monster Tokens!", Message());

			for (int i = 0; i < 15; i++) Engine.Step(0.5f);
			// After 7.5 s of frames the queued achievement takes the pop-up's place.
			Assert.Equal("Grade 1 Top of the Class", popUp.displayText.displayText);
		}
	}
}
