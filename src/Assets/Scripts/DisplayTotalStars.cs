/*
 * Writes a star or level count into myText once, when Start runs, based on the score mode from
 * ScoreData2 and the current set from LevelManager.
 */
using System;
using UnityEngine;


[Serializable]
public class DisplayTotalStars : MonoBehaviour
{

	public TextDisplay myText;

	public bool displayFullAmount;

	public DisplayTotalStars()
	{
	}

	public virtual void Start()
	{
		int starsAchieved = ScoreData2.GetInstance().getAllStarsAchieved();
		// currentSetId is zero-based, so set 0 reads as "Grade 1".
		int grade = LevelManager.GetInstance().currentSetId + 1;
		if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS)
		{
			if (displayFullAmount)
			{
				// Example: with 14 of 30 stars in set 2, the per-zone form below prints "Grade 3
				// >14/30"; this form uses totals across all zones instead.
				myText.DrawText("total>" + starsAchieved + "/" + ScoreData2.GetInstance().getAllStarsTotal());
			}
			else
			{
				myText.DrawText("Grade " + grade + " >" + ScoreData2.GetInstance().getZoneStarsAchieved(LevelManager.GetInstance().currentSetId) + "/" + ScoreData2.GetInstance().getZoneStarsTotal(LevelManager.GetInstance().currentSetId));
			}
		}
		else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE)
		{
			// Counts levels cleared in the zone instead of stars; any other score mode leaves the
			// text unchanged.
			myText.DrawText("Grade " + grade + " = " + ScoreData2.GetInstance().getZoneLevelsAchieved(LevelManager.GetInstance().currentSetId) + "/" + ScoreData2.GetInstance().getZoneLevelsTotal(LevelManager.GetInstance().currentSetId));
		}
	}

	public virtual void Main()
	{
	}
}
