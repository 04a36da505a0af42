/*
 * On start, shows the total stars earned followed by ">" when the shared score mode is STARS, and
 * blank text when it is HARDCORE.
 */
using System;
using UnityEngine;

[Serializable]
public class StarDisplay : MonoBehaviour
{
	public TextDisplay starDisplay;

	public virtual void Start()
	{
        if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS)
		    starDisplay.DrawText(ScoreData2.GetInstance().getAllStarsAchieved() + ">");
        else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE)
            starDisplay.DrawText(string.Empty);
	}
	
	public virtual void Main(){}
}
