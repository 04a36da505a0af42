/*
 * Tracks achievement progress as float scores in PlayerPrefs, where a stored value of 100 or more
 * counts as earned. It turns each GCACHIEVEMENTS value into a name and display text, with the
 * tables chosen by the static gamePlayType. reportAchievement is the entry point: it maps the enum
 * to a name and compares the new score with the one stored under "local_" plus that name. Only on
 * an increase does it go on: it may show a banner through DisplayAchievement, grant currency
 * through CurrencyManager with a notice window, then save the score and, at 100, send a mapped
 * numeric id to the external unlock call. The name from GetAchievementName is both the PlayerPrefs
 * key suffix and the key for both description lookups, so the three tables have to stay in step.
 */
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class AchievementHandler : MonoBehaviour
{

	public string stem;

	/// <summary>
	/// Shared by every instance and read on every name and description lookup; IOS and IOS_LITE
	/// select the two tables, and any other value makes GetAchievementName return the literal
	/// string "null".
	/// </summary>
	public static GamePlayType gamePlayType = GamePlayType.IOS;

	private Transform aTrans;

	private Vector3 showLoc;

	public TextDisplay textName;

	public TextDisplay textTitle;

	private HashArray achievementQueue;

	private bool activeAchievement;

	public GamePlayType forceType;

	private float achievementXtra;

	private static AchievementHandler instance;

	public AchievementHandler()
	{
		stem = "com.renrorel.amonsteratemyhomework.";
		achievementQueue = new HashArray();
		forceType = GamePlayType.IOS;
	}

	public static AchievementHandler GetInstance()
	{
		// Unity's bool conversion treats a destroyed handler as false, so in that case a fresh
		// GameObject with a new handler replaces it; nothing searches the scene for an existing
		// handler first.
		if (!instance)
		{
			GameObject obj = new GameObject("AchievmentDisplay");
			instance = obj.AddComponent<AchievementHandler>();
		}
		return instance;
	}

	public virtual void Start()
	{
	}

	public virtual void EventsStarted()
	{
	}

	/// <summary>
	/// Resets progress by writing 0 under the "local_" key of each achievement name for the current
	/// gamePlayType only, so keys saved under the other mode's names are left as they are.
	/// Afterwards isAchieved returns false, and reportAchievement will again show banners and pay
	/// rewards for these names.
	/// </summary>
	public virtual void wipeAchievements()
	{
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.SHOOT_300), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.HIDDEN_SWITCH), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_2), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_3), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_4), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_5), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.COMPLETE_IN_THREE), 0f);
		PlayerPrefs.SetFloat("local_" + GetAchievementName(GCACHIEVEMENTS.TRAINING), 0f);
	}

	/// <summary>
	/// Shorthand that reports the achievement as complete, since 100 is the score isAchieved and
	/// the banner and unlock steps treat as done.
	/// </summary>
	public virtual void reportAchievement(GCACHIEVEMENTS achievement)
	{
		reportAchievement(achievement, 100f);
	}

	/// <summary>
	/// Progress only rises: a newScore at or below the stored value (0 when no key exists) returns
	/// with no effect, so repeating a report of 100 neither shows nor pays anything twice. Example:
	/// stored 40, report 100 gives a banner, the reward check, a save of 100 and the unlock call; a
	/// later report of 100 stops at the first test, and a report of 60 over a stored 0 is saved
	/// silently.
	/// </summary>
	public virtual void reportAchievement(GCACHIEVEMENTS achievement, float newScore)
	{
		string achievementName = GetAchievementName(achievement);
		float storedScore = PlayerPrefs.GetFloat("local_" + achievementName, 0f);
		if (!(newScore <= storedScore))
		{
			// Only a completed score (100 or more) shows the banner; partial progress is saved
			// without any visible notice.
			if (!(newScore < 100f))
			{
				displayAchievement(achievementName);
			}
			// These full-grade names pay 4 tokens and open a notice window on any rise of their
			// stored score. Under IOS_LITE the grade 1 name becomes "complete_zone_1_full_xmas"
			// and no grade 5 name is produced, so only grades 2 to 4 can match in that mode.
			if (achievementName == "com.renrorel.amonsteratemyhomework.completegrade5full" || achievementName == "complete_zone_1_full" || achievementName == "complete_zone_2_full" || achievementName == "complete_zone_3_full" || achievementName == "complete_zone_4_full")
			{
				int tokenReward = 4;
				CurrencyManager.GetInstance().AddCurrency(tokenReward);
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", "You have just earned " + tokenReward + " Monster Tokens!", "ok");
			}
			// Saving here is what makes the early test above reject a later report of the same
			// score.
			PlayerPrefs.SetFloat("local_" + achievementName, newScore);
			if (!(newScore < 100f))
			{
				// Maps names to numeric ids for the external unlock call and is rebuilt on each
				// completion. The Hashtable indexer yields null for a missing key, so names
				// without an id skip the call: the unlock names, the plain complete names, the
				// grade 5 names and the _xmas names.
				Hashtable openFeintIds = new Hashtable();
				openFeintIds["complete_level_three_stars"] = 1048362;
				openFeintIds["complete_train_levels"] = 1048372;
				openFeintIds["complete_zone_1_full"] = 1048382;
				openFeintIds["complete_zone_2_full"] = 1048412;
				openFeintIds["complete_zone_3_full"] = 1048442;
				openFeintIds["complete_zone_4_full"] = 1048472;
				openFeintIds["hidden_switch"] = 1048542;
				openFeintIds["shoot_300"] = 1048532;
				if (openFeintIds[achievementName] != null)
				{
					// The ids were boxed as int when stored, so this cast unboxes them directly.
					OpenFeintManager.Instance.UnlockAchievement((int)openFeintIds[achievementName]);
				}
			}
		}
	}

	/// <summary>
	/// Takes a name from GetAchievementName rather than display text, turns it into text and hands
	/// it to the DisplayAchievement singleton, which queues it if a banner is already showing.
	/// </summary>
	public virtual void displayAchievement(string id)
	{
		DisplayAchievement instance = DisplayAchievement.GetInstance();
		instance.showAchievement(GetAchievementDescription(id));
	}

	/// <summary>
	/// Earned means the stored value is at least 100; a missing key reads as 0 and so returns
	/// false. The PlayerPrefs value is read twice, once only for the log line.
	/// </summary>
	public virtual bool isAchieved(GCACHIEVEMENTS ach)
	{
		Debug.Log("display achievement " + PlayerPrefs.GetFloat("local_" + GetAchievementName(ach), 0f));
		return !(PlayerPrefs.GetFloat("local_" + GetAchievementName(ach), 0f) < 100f);
	}

	/// <summary>
	/// These strings are the PlayerPrefs key suffixes as well as the description keys, so renaming
	/// one loses the progress stored under the old key and breaks its text lookup. Some members
	/// differ by mode: COMPLETE_ZONE_1 is "complete_zone_1" under IOS but "complete_zone_1_xmas"
	/// under IOS_LITE.
	/// </summary>
	public virtual string GetAchievementName(GCACHIEVEMENTS ach)
	{
		string achievementName = string.Empty;
		if (gamePlayType == GamePlayType.IOS)
		{
			switch (ach)
			{
			case GCACHIEVEMENTS.SHOOT_300:
				achievementName = "shoot_300";
				break;
			case GCACHIEVEMENTS.HIDDEN_SWITCH:
				achievementName = "hidden_switch";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_2:
				achievementName = "unlock_zone_2";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_3:
				achievementName = "unlock_zone_3";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_4:
				achievementName = "unlock_zone_4";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_5:
				achievementName = "com.renrorel.amonsteratemyhomework.unlockgrade5";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1:
				achievementName = "complete_zone_1";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2:
				achievementName = "complete_zone_2";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3:
				achievementName = "complete_zone_3";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4:
				achievementName = "complete_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_5:
				achievementName = "com.renrorel.amonsteratemyhomework.completegrade5";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
				achievementName = "complete_zone_1_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
				achievementName = "complete_zone_2_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
				achievementName = "complete_zone_3_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
				achievementName = "complete_zone_4_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL:
				achievementName = "com.renrorel.amonsteratemyhomework.completegrade5full";
				break;
			case GCACHIEVEMENTS.COMPLETE_IN_THREE:
				achievementName = "complete_level_three_stars";
				break;
			case GCACHIEVEMENTS.TRAINING:
				achievementName = "complete_train_levels";
				break;
			}
		}
		else
		{
			// Any mode other than IOS and IOS_LITE yields the literal text "null", not a null
			// reference.
			if (gamePlayType != GamePlayType.IOS_LITE)
			{
				return "null";
			}
			// This table has no case for SHOOT_300 or for any ZONE_5 member, so those leave
			// achievementName at its initial string.Empty.
			switch (ach)
			{
			case GCACHIEVEMENTS.HIDDEN_SWITCH:
				achievementName = "hidden_switch";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_2:
				achievementName = "unlock_zone_2";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_3:
				achievementName = "unlock_zone_3";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_4:
				achievementName = "unlock_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1:
				achievementName = "complete_zone_1_xmas";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2:
				achievementName = "complete_zone_2";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3:
				achievementName = "complete_zone_3";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4:
				achievementName = "complete_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
				achievementName = "complete_zone_1_full_xmas";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
				achievementName = "complete_zone_2_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
				achievementName = "complete_zone_3_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
				achievementName = "complete_zone_4_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_IN_THREE:
				achievementName = "complete_level_three_stars_xmas";
				break;
			case GCACHIEVEMENTS.TRAINING:
				achievementName = "complete_train_levels_xmas";
				break;
			}
		}
		return achievementName;
	}

	/// <summary>
	/// Pass text is shown once an achievement is earned, and goes through the name table first, so
	/// a member with no name under the current mode ends at the "null" fallback of the description
	/// lookup.
	/// </summary>
	public virtual string getPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementName = GetAchievementName(ach);
		return GetAchievementDescription(achievementName);
	}

	/// <summary>
	/// Hint text for an achievement not yet earned, built through the same name-then-text path as
	/// getPassDescription.
	/// </summary>
	public virtual string getNotPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementName = GetAchievementName(ach);
		return GetNoAchievementDescription(achievementName);
	}

	/// <summary>
	/// Matches the name exactly against one if-chain per mode; a name missing from the current
	/// mode's chain falls through to the fallback below.
	/// </summary>
	public virtual string GetAchievementDescription(string ach)
	{
		string description = string.Empty;
		if (gamePlayType == GamePlayType.IOS)
		{
			if (ach == "shoot_300")
			{
				description = "shot 300 balls";
			}
			else if (ach == "hidden_switch")
			{
				description = "Found a hidden switch";
			}
			else if (ach == "unlock_zone_2")
			{
				description = "Grade 2 unlocked";
			}
			else if (ach == "unlock_zone_3")
			{
				description = "Grade 3 unlocked";
			}
			else if (ach == "unlock_zone_4")
			{
				description = "Grade 4 unlocked";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.unlockgrade5")
			{
				description = "Grade 5 unlocked";
			}
			else if (ach == "complete_zone_1")
			{
				description = "Grade 1 completed";
			}
			else if (ach == "complete_zone_2")
			{
				description = "Grade 2 completed";
			}
			else if (ach == "complete_zone_3")
			{
				description = "Grade 3 completed";
			}
			else if (ach == "complete_zone_4")
			{
				description = "Grade 4 completed";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.completegrade5")
			{
				description = "Grade 5 completed";
			}
			else if (ach == "complete_zone_1_full")
			{
				description = "Grade 1 Top of the Class";
			}
			else if (ach == "complete_zone_2_full")
			{
				description = "Grade 2 Top of the Class";
			}
			else if (ach == "complete_zone_3_full")
			{
				description = "Grade 3 Top of the Class";
			}
			else if (ach == "complete_zone_4_full")
			{
				description = "Grade 4 Top of the Class";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.completegrade5full")
			{
				description = "Grade 5 Top of the Class";
			}
			else if (ach == "complete_level_three_stars")
			{
				description = "Level completed";
			}
			else if (ach == "complete_train_levels")
			{
				description = "Training complete";
			}
		}
		else if (gamePlayType == GamePlayType.IOS_LITE)
		{
			if (ach == "shoot_10000_xmas")
			{
				description = "> WTF > 10000";
			}
			else if (ach == "shoot_2000_xmas")
			{
				description = "crazy 2000 balls";
			}
			else if (ach == "shoot_300_xmas")
			{
				description = "shot 300 balls";
			}
			else if (ach == "hidden_switch")
			{
				description = "Found a hidden switch";
			}
			else if (ach == "unlock_zone_2")
			{
				description = "Zone 2 unlocked";
			}
			else if (ach == "unlock_zone_3")
			{
				description = "Zone 3 unlocked";
			}
			else if (ach == "complete_zone_1_xmas")
			{
				description = "Lite complete";
			}
			else if (ach == "complete_zone_2")
			{
				description = "Zone 2 completed";
			}
			else if (ach == "complete_zone_3")
			{
				description = "Zone 3 completed";
			}
			else if (ach == "complete_zone_1_full_xmas")
			{
				description = "Perfect All Levels";
			}
			else if (ach == "complete_zone_2_full")
			{
				description = "zone 2 completed >>>";
			}
			else if (ach == "complete_zone_3_full")
			{
				description = "zone 3 completed >>>";
			}
			else if (ach == "complete_level_three_stars_xmas")
			{
				description = "Level completed with >>>";
			}
			else if (ach == "complete_train_levels_xmas")
			{
				description = "Training complete";
			}
		}
		// An unmatched name, or any mode other than IOS and IOS_LITE, leaves the description
		// empty, which is turned into the text "null"; callers receive that text rather than a
		// null reference.
		if (description == string.Empty)
		{
			return "null";
		}
		return description;
	}

	/// <summary>
	/// Under IOS, the SHOOT_300 and HIDDEN_SWITCH names get the same hidden text instead of a hint,
	/// so those two stay secret until earned.
	/// </summary>
	public virtual string GetNoAchievementDescription(string ach)
	{
		string description = string.Empty;
		if (gamePlayType == GamePlayType.IOS)
		{
			if (ach == "shoot_300")
			{
				description = "<<< hidden <<<";
			}
			else if (ach == "hidden_switch")
			{
				description = "<<< hidden <<<";
			}
			else if (ach == "unlock_zone_2")
			{
				description = "Unlock Grade 2";
			}
			else if (ach == "unlock_zone_3")
			{
				description = "Unlock Grade 3";
			}
			else if (ach == "unlock_zone_4")
			{
				description = "Unlock Grade 4";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.unlockgrade5")
			{
				description = "Unlock Grade 5";
			}
			else if (ach == "complete_zone_1")
			{
				description = "complete Grade 1";
			}
			else if (ach == "complete_zone_2")
			{
				description = "complete Grade 2";
			}
			else if (ach == "complete_zone_3")
			{
				description = "complete Grade 3";
			}
			else if (ach == "complete_zone_4")
			{
				description = "complete Grade 4";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.completegrade5")
			{
				description = "complete Grade 5";
			}
			else if (ach == "complete_zone_1_full")
			{
				description = "Grade 1 perfect >>>";
			}
			else if (ach == "complete_zone_2_full")
			{
				description = "Grade 2 perfect >>>";
			}
			else if (ach == "complete_zone_3_full")
			{
				description = "Grade 3 Perfect >>>";
			}
			else if (ach == "complete_zone_4_full")
			{
				description = "Grade 4 Perfect >>>";
			}
			else if (ach == "com.renrorel.amonsteratemyhomework.completegrade5full")
			{
				description = "Grade 5 Perfect >>>";
			}
			else if (ach == "complete_level_three_stars")
			{
				description = "Complete any level with >>>";
			}
			else if (ach == "complete_train_levels")
			{
				description = "get 6> to complete training";
			}
		}
		else if (gamePlayType == GamePlayType.IOS_LITE)
		{
			// This branch returns the same text as the IOS_LITE branch of
			// GetAchievementDescription, so locked and earned entries read the same in that mode.
			if (ach == "shoot_10000_xmas")
			{
				description = "> WTF > 10000";
			}
			else if (ach == "shoot_2000_xmas")
			{
				description = "crazy 2000 balls";
			}
			else if (ach == "shoot_300_xmas")
			{
				description = "shot 300 balls";
			}
			else if (ach == "hidden_switch")
			{
				description = "Found a hidden switch";
			}
			else if (ach == "unlock_zone_2")
			{
				description = "Zone 2 unlocked";
			}
			else if (ach == "unlock_zone_3")
			{
				description = "Zone 3 unlocked";
			}
			else if (ach == "complete_zone_1_xmas")
			{
				description = "Lite complete";
			}
			else if (ach == "complete_zone_2")
			{
				description = "Zone 2 completed";
			}
			else if (ach == "complete_zone_3")
			{
				description = "Zone 3 completed";
			}
			else if (ach == "complete_zone_1_full_xmas")
			{
				description = "Perfect All Levels";
			}
			else if (ach == "complete_zone_2_full")
			{
				description = "zone 2 completed >>>";
			}
			else if (ach == "complete_zone_3_full")
			{
				description = "zone 3 completed >>>";
			}
			else if (ach == "complete_level_three_stars_xmas")
			{
				description = "Level completed with >>>";
			}
			else if (ach == "complete_train_levels_xmas")
			{
				description = "Training complete";
			}
		}
		// Same "null" fallback as in GetAchievementDescription.
		if (description == string.Empty)
		{
			return "null";
		}
		return description;
	}

	public virtual void Main()
	{
	}
}
