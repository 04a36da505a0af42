/*
 * Shows one achievement's state on start. It stops ads, asks the achievement handler whether the
 * configured achievement is earned, and then sets the title, description text and tick renderer to
 * match.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AchievementDisplayer : MonoBehaviour
{
    public TextDisplay title;
    public TextDisplay content;
    public Renderer tick;
    /// <summary>
    /// Set in the inspector. It drives both the achieved check and which of the two descriptions is
    /// shown.
    /// </summary>
    public GCACHIEVEMENTS achievement;
    public AchievementDisplayer()
    {
    }

    public virtual void Start()
    {
        AdvertizingCenter.DefaultCenter().stopAds();
        if (AchievementHandler.GetInstance().isAchieved(achievement)) {
            title.DrawText("> Complete >");
            content.DrawText(AchievementHandler.GetInstance().getPassDescription(achievement));
            tick.enabled = true;
        }
        else
        {
            title.DrawText(",            ?");
            content.DrawText(AchievementHandler.GetInstance().getNotPassDescription(achievement));
            tick.enabled = false;
        }
    }

    public virtual void Main()
    {
    }
}
