using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;


[Serializable]
public class AchievementHandler : MonoBehaviour
{

	public string stem;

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
		if (!(bool)instance)
		{
			GameObject gameObject = new GameObject("AchievmentDisplay");
			instance = (AchievementHandler)gameObject.AddComponent<AchievementHandler>();
		}
		return instance;
	}

	public virtual void Start()
	{
	}

	public virtual void EventsStarted()
	{
	}

	public virtual void wipeAchievements()
	{
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.SHOOT_300)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.HIDDEN_SWITCH)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_2)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_3)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_4)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.UNLOCK_ZONE_5)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.COMPLETE_IN_THREE)), 0f);
		PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(GCACHIEVEMENTS.TRAINING)), 0f);
	}

	public virtual void reportAchievement(GCACHIEVEMENTS achievement)
	{
		reportAchievement(achievement, 100f);
	}

	public virtual void reportAchievement(GCACHIEVEMENTS achievement, float newScore)
	{
		string achievementName = GetAchievementName(achievement);
		float @float = PlayerPrefs.GetFloat(RuntimeServices.op_Addition("local_", achievementName), 0f);
		if (!(newScore <= @float))
		{
			if (!(newScore < 100f))
			{
				displayAchievement(achievementName);
			}
			if (achievementName == "com.renrorel.amonsteratemyhomework.completegrade5full" || achievementName == "complete_zone_1_full" || achievementName == "complete_zone_2_full" || achievementName == "complete_zone_3_full" || achievementName == "complete_zone_4_full")
			{
				int num3 = 4;
				CurrencyManager.GetInstance().AddCurrency(num3);
				WindowSystem.GetInstance().launchWindow("IntermediateWindow", RuntimeServices.op_Addition(RuntimeServices.op_Addition("You have just earned ", num3), " Monster Tokens!"), "ok");
			}
			PlayerPrefs.SetFloat(RuntimeServices.op_Addition("local_", achievementName), newScore);
			if (!(newScore < 100f))
			{
				Hashtable hashtable = new Hashtable();
				hashtable["complete_level_three_stars"] = 1048362;
				hashtable["complete_train_levels"] = 1048372;
				hashtable["complete_zone_1_full"] = 1048382;
				hashtable["complete_zone_2_full"] = 1048412;
				hashtable["complete_zone_3_full"] = 1048442;
				hashtable["complete_zone_4_full"] = 1048472;
				hashtable["hidden_switch"] = 1048542;
				hashtable["shoot_300"] = 1048532;
				if (!RuntimeServices.EqualityOperator(hashtable[achievementName], null))
				{
					OpenFeintManager.Instance.UnlockAchievement(RuntimeServices.UnboxInt32(hashtable[achievementName]));
				}
			}
		}
	}

	public virtual void displayAchievement(string id)
	{
		DisplayAchievement instance = DisplayAchievement.GetInstance();
		instance.showAchievement(GetAchievementDescription(id));
	}

	public virtual bool isAchieved(GCACHIEVEMENTS ach)
	{
		Debug.Log(RuntimeServices.op_Addition("display achievement ", PlayerPrefs.GetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(ach)), 0f)));
		return !(PlayerPrefs.GetFloat(RuntimeServices.op_Addition("local_", GetAchievementName(ach)), 0f) < 100f);
	}

	public virtual string GetAchievementName(GCACHIEVEMENTS ach)
	{
		string empty = string.Empty;
		GCACHIEVEMENTS gCACHIEVEMENTS = ach;
		if (gamePlayType == GamePlayType.IOS)
		{
			switch (gCACHIEVEMENTS)
			{
			case GCACHIEVEMENTS.SHOOT_300:
				empty = "shoot_300";
				break;
			case GCACHIEVEMENTS.HIDDEN_SWITCH:
				empty = "hidden_switch";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_2:
				empty = "unlock_zone_2";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_3:
				empty = "unlock_zone_3";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_4:
				empty = "unlock_zone_4";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_5:
				empty = "com.renrorel.amonsteratemyhomework.unlockgrade5";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1:
				empty = "complete_zone_1";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2:
				empty = "complete_zone_2";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3:
				empty = "complete_zone_3";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4:
				empty = "complete_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_5:
				empty = "com.renrorel.amonsteratemyhomework.completegrade5";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
				empty = "complete_zone_1_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
				empty = "complete_zone_2_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
				empty = "complete_zone_3_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
				empty = "complete_zone_4_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL:
				empty = "com.renrorel.amonsteratemyhomework.completegrade5full";
				break;
			case GCACHIEVEMENTS.COMPLETE_IN_THREE:
				empty = "complete_level_three_stars";
				break;
			case GCACHIEVEMENTS.TRAINING:
				empty = "complete_train_levels";
				break;
			}
		}
		else
		{
			if (gamePlayType != GamePlayType.IOS_LITE)
			{
				return "null";
			}
			switch (gCACHIEVEMENTS)
			{
			case GCACHIEVEMENTS.HIDDEN_SWITCH:
				empty = "hidden_switch";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_2:
				empty = "unlock_zone_2";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_3:
				empty = "unlock_zone_3";
				break;
			case GCACHIEVEMENTS.UNLOCK_ZONE_4:
				empty = "unlock_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1:
				empty = "complete_zone_1_xmas";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2:
				empty = "complete_zone_2";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3:
				empty = "complete_zone_3";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4:
				empty = "complete_zone_4";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL:
				empty = "complete_zone_1_full_xmas";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL:
				empty = "complete_zone_2_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL:
				empty = "complete_zone_3_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL:
				empty = "complete_zone_4_full";
				break;
			case GCACHIEVEMENTS.COMPLETE_IN_THREE:
				empty = "complete_level_three_stars_xmas";
				break;
			case GCACHIEVEMENTS.TRAINING:
				empty = "complete_train_levels_xmas";
				break;
			}
		}
		return empty;
	}

	public virtual string getPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementName = GetAchievementName(ach);
		return GetAchievementDescription(achievementName);
	}

	public virtual string getNotPassDescription(GCACHIEVEMENTS ach)
	{
		string achievementName = GetAchievementName(ach);
		return GetNoAchievementDescription(achievementName);
	}

	public virtual string GetAchievementDescription(string ach)
	{
		string text = string.Empty;
		GamePlayType gamePlayType = AchievementHandler.gamePlayType;
		if (gamePlayType == GamePlayType.IOS)
		{
			string text2 = ach;
			if (text2 == "shoot_300")
			{
				text = "shot 300 balls";
			}
			else if (text2 == "hidden_switch")
			{
				text = "Found a hidden switch";
			}
			else if (text2 == "unlock_zone_2")
			{
				text = "Grade 2 unlocked";
			}
			else if (text2 == "unlock_zone_3")
			{
				text = "Grade 3 unlocked";
			}
			else if (text2 == "unlock_zone_4")
			{
				text = "Grade 4 unlocked";
			}
			else if (text2 == "com.renrorel.amonsteratemyhomework.unlockgrade5")
			{
				text = "Grade 5 unlocked";
			}
			else if (text2 == "complete_zone_1")
			{
				text = "Grade 1 completed";
			}
			else if (text2 == "complete_zone_2")
			{
				text = "Grade 2 completed";
			}
			else if (text2 == "complete_zone_3")
			{
				text = "Grade 3 completed";
			}
			else if (text2 == "complete_zone_4")
			{
				text = "Grade 4 completed";
			}
			else if (text2 == "com.renrorel.amonsteratemyhomework.completegrade5")
			{
				text = "Grade 5 completed";
			}
			else if (text2 == "complete_zone_1_full")
			{
				text = "Grade 1 Top of the Class";
			}
			else if (text2 == "complete_zone_2_full")
			{
				text = "Grade 2 Top of the Class";
			}
			else if (text2 == "complete_zone_3_full")
			{
				text = "Grade 3 Top of the Class";
			}
			else if (text2 == "complete_zone_4_full")
			{
				text = "Grade 4 Top of the Class";
			}
			else if (text2 == "com.renrorel.amonsteratemyhomework.completegrade5full")
			{
				text = "Grade 5 Top of the Class";
			}
			else if (text2 == "complete_level_three_stars")
			{
				text = "Level completed";
			}
			else if (text2 == "complete_train_levels")
			{
				text = "Training complete";
			}
		}
		else if (gamePlayType == GamePlayType.IOS_LITE)
		{
			string text3 = ach;
			if (text3 == "shoot_10000_xmas")
			{
				text = "> WTF > 10000";
			}
			else if (text3 == "shoot_2000_xmas")
			{
				text = "crazy 2000 balls";
			}
			else if (text3 == "shoot_300_xmas")
			{
				text = "shot 300 balls";
			}
			else if (text3 == "hidden_switch")
			{
				text = "Found a hidden switch";
			}
			else if (text3 == "unlock_zone_2")
			{
				text = "Zone 2 unlocked";
			}
			else if (text3 == "unlock_zone_3")
			{
				text = "Zone 3 unlocked";
			}
			else if (text3 == "complete_zone_1_xmas")
			{
				text = "Lite complete";
			}
			else if (text3 == "complete_zone_2")
			{
				text = "Zone 2 completed";
			}
			else if (text3 == "complete_zone_3")
			{
				text = "Zone 3 completed";
			}
			else if (text3 == "complete_zone_1_full_xmas")
			{
				text = "Perfect All Levels";
			}
			else if (text3 == "complete_zone_2_full")
			{
				text = "zone 2 completed >>>";
			}
			else if (text3 == "complete_zone_3_full")
			{
				text = "zone 3 completed >>>";
			}
			else if (text3 == "complete_level_three_stars_xmas")
			{
				text = "Level completed with >>>";
			}
			else if (text3 == "complete_train_levels_xmas")
			{
				text = "Training complete";
			}
		}
		if (text == string.Empty)
		{
			return "null";
		}
		return text;
	}

	public virtual string GetNoAchievementDescription(string ach)
	{
		string empty = string.Empty;
		GamePlayType gamePlayType = AchievementHandler.gamePlayType;
		if (gamePlayType == GamePlayType.IOS)
		{
			string text = ach;
			if (text == "shoot_300")
			{
				empty = "<<< hidden <<<";
			}
			else if (text == "hidden_switch")
			{
				empty = "<<< hidden <<<";
			}
			else if (text == "unlock_zone_2")
			{
				empty = "Unlock Grade 2";
			}
			else if (text == "unlock_zone_3")
			{
				empty = "Unlock Grade 3";
			}
			else if (text == "unlock_zone_4")
			{
				empty = "Unlock Grade 4";
			}
			else if (text == "com.renrorel.amonsteratemyhomework.unlockgrade5")
			{
				empty = "Unlock Grade 5";
			}
			else if (text == "complete_zone_1")
			{
				empty = "complete Grade 1";
			}
			else if (text == "complete_zone_2")
			{
				empty = "complete Grade 2";
			}
			else if (text == "complete_zone_3")
			{
				empty = "complete Grade 3";
			}
			else if (text == "complete_zone_4")
			{
				empty = "complete Grade 4";
			}
			else if (text == "com.renrorel.amonsteratemyhomework.completegrade5")
			{
				empty = "complete Grade 5";
			}
			else if (text == "complete_zone_1_full")
			{
				empty = "Grade 1 perfect >>>";
			}
			else if (text == "complete_zone_2_full")
			{
				empty = "Grade 2 perfect >>>";
			}
			else if (text == "complete_zone_3_full")
			{
				empty = "Grade 3 Perfect >>>";
			}
			else if (text == "complete_zone_4_full")
			{
				empty = "Grade 4 Perfect >>>";
			}
			else if (text == "com.renrorel.amonsteratemyhomework.completegrade5full")
			{
				empty = "Grade 5 Perfect >>>";
			}
			else if (text == "complete_level_three_stars")
			{
				empty = "Complete any level with >>>";
			}
			else if (text == "complete_train_levels")
			{
				empty = "get 6> to complete training";
			}
		}
		else if (gamePlayType == GamePlayType.IOS_LITE)
		{
			string text2 = ach;
			if (text2 == "shoot_10000_xmas")
			{
				empty = "> WTF > 10000";
			}
			else if (text2 == "shoot_2000_xmas")
			{
				empty = "crazy 2000 balls";
			}
			else if (text2 == "shoot_300_xmas")
			{
				empty = "shot 300 balls";
			}
			else if (text2 == "hidden_switch")
			{
				empty = "Found a hidden switch";
			}
			else if (text2 == "unlock_zone_2")
			{
				empty = "Zone 2 unlocked";
			}
			else if (text2 == "unlock_zone_3")
			{
				empty = "Zone 3 unlocked";
			}
			else if (text2 == "complete_zone_1_xmas")
			{
				empty = "Lite complete";
			}
			else if (text2 == "complete_zone_2")
			{
				empty = "Zone 2 completed";
			}
			else if (text2 == "complete_zone_3")
			{
				empty = "Zone 3 completed";
			}
			else if (text2 == "complete_zone_1_full_xmas")
			{
				empty = "Perfect All Levels";
			}
			else if (text2 == "complete_zone_2_full")
			{
				empty = "zone 2 completed >>>";
			}
			else if (text2 == "complete_zone_3_full")
			{
				empty = "zone 3 completed >>>";
			}
			else if (text2 == "complete_level_three_stars_xmas")
			{
				empty = "Level completed with >>>";
			}
			else if (text2 == "complete_train_levels_xmas")
			{
				empty = "Training complete";
			}
		}
		if (empty == string.Empty)
		{
			return "null";
		}
		return empty;
	}

	public virtual void Main()
	{
	}
}
