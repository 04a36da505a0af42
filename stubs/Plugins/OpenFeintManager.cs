// Stand-in for the OpenFeint plug-in (OpenFeintManager): no network; it keeps what the game hands it
// (scores, unlocked achievements, the dashboard last opened) in plain fields that a host can read.
using System.Collections;
using System.Collections.Generic;

public class OpenFeintManager
{
	public static OpenFeintManager Instance = new OpenFeintManager();

	public string appName;
	public Hashtable scores = new Hashtable();                  // leaderboard id -> last score submitted
	public List<int> unlockedAchievements = new List<int>();
	public string dashboard;                                    // "achievements" or "leaderboard:<id>"

	public void Init(string name, string productKey, string productSecret, string appId, int orientation)
	{
		appName = name;
	}

	public void SubmitScore(string leaderboardId, int score)
	{
		scores[leaderboardId] = score;
	}

	public void UnlockAchievement(int achievementId)
	{
		if (!unlockedAchievements.Contains(achievementId))
			unlockedAchievements.Add(achievementId);
	}

	public void LaunchAchievements()
	{
		dashboard = "achievements";
	}

	public void LaunchDashboardWithLeaderboardID(string leaderboardId)
	{
		dashboard = "leaderboard:" + leaderboardId;
	}
}
