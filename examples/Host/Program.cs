using System;
using UnityEngine;

// Does Unity's part for one level: loads Level1_Training1 (built by LevelScene), shoots both monsters off the
// level and prints what the game saved and what its game-over book shows.
public static class Program
{
	public static void Main()
	{
		Debug.Output = null;
		LevelScene scene = LevelScene.Load();
		Console.WriteLine("Level1_Training1 ready (" + ScoreData2.GetInstance().scoreMode + ")");
		foreach (GameObject monster in scene.monsters)
		{
			scene.Shoot(monster);
			Console.WriteLine("tap: a ball hits " + monster.name + ", which falls off the level");
			Engine.Run(0.5f);
		}
		Engine.Run(3);
		InGameBookController book = scene.Book;
		Console.WriteLine("shots: " + GameObject.Find("_LevelShooter").GetComponent<PeaShooter>().getTotalShots());
		Console.WriteLine("saved: Level1_Training1_stars = " + PlayerPrefs.GetInt("Level1_Training1_stars") + ", Level1_Training1_shots = " + PlayerPrefs.GetInt("Level1_Training1_shots"));
		Console.WriteLine("book: " + book.titleDisplay.displayText.Trim() + " | " + book.levelTitleDisplay.displayText + " | " + book.smallText1.displayText + " | " + book.smallText2.displayText);
	}
}
