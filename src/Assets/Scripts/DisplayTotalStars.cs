using Boo.Lang.Runtime;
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
		int num = ScoreData2.GetInstance().getAllStarsAchieved();
		int num2 = checked(LevelManager.GetInstance().currentSetId + 1);
		if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS)
		{
			if (displayFullAmount)
			{
				myText.DrawText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("total>", num), "/"), ScoreData2.GetInstance().getAllStarsTotal()));
			}
			else
			{
				myText.DrawText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Grade ", num2), " >"), ScoreData2.GetInstance().getZoneStarsAchieved(LevelManager.GetInstance().currentSetId)), "/"), ScoreData2.GetInstance().getZoneStarsTotal(LevelManager.GetInstance().currentSetId)));
			}
		}
		else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE)
		{
			myText.DrawText(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Grade ", num2), " = "), ScoreData2.GetInstance().getZoneLevelsAchieved(LevelManager.GetInstance().currentSetId)), "/"), ScoreData2.GetInstance().getZoneLevelsTotal(LevelManager.GetInstance().currentSetId)));
		}
	}

	public virtual void Main()
	{
	}
}
