/*
 * Keeps the game's progress in PlayerPrefs as integers: star counts, level and zone unlock flags
 * and shot counts. Each key is a level name or zone index plus a suffix such as "_stars" or
 * "_unlock". One shared instance, reached through GetInstance, is built when the static field is
 * initialized. Its constructor fills a table from old-format level keys to current level names,
 * then copies any old star counts across. Most queries walk the level sets held by the
 * LevelManager singleton, so they reflect whatever sets it holds at call time. The setter and wipe
 * methods write the same keys the queries read, so their effects show up at once in totals and
 * percentages.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ScoreData2
{

	/// <summary>
	/// Created during type initialization, which runs the constructor, and with it the old-star
	/// conversion, before any caller can obtain the instance.
	/// </summary>
	private static ScoreData2 Instance = new ScoreData2();

	/// <summary>
	/// Maximum stars a level can earn. It is used for zone and overall totals and to decide when a
	/// level counts as fully starred.
	/// </summary>
	public int starsPerLevel;

	/// <summary>
	/// Maps old-format keys such as "World2_level5" to current level names. World 4 entries carry
	/// an "IOS_" or "MAC_" prefix: there are 25 IOS entries and 20 MAC entries, and the first 20 of
	/// each share their targets.
	/// </summary>
	public Hashtable oldLevelLinks;

	/// <summary>
	/// Read by StarDisplay to decide whether the star total is shown.
	/// </summary>
	public ScoreMode scoreMode;

	ScoreData2()
	{
		// Only the later HARDCORE assignment takes effect, because the STARS value is overwritten
		// on the next line.
		scoreMode = ScoreMode.STARS;
		scoreMode = ScoreMode.HARDCORE;
		starsPerLevel = 3;

		oldLevelLinks = new Hashtable();
		// Worlds 1 to 3 map level i of world w to the current level numbered (w - 1) * 20 + i. For
		// example, World3_level5 becomes Level45.
		oldLevelLinks["World1_level1"] = "Level1_Training1";
		oldLevelLinks["World1_level2"] = "Level2_Training2";
		oldLevelLinks["World1_level3"] = "Level3_Easy3";
		oldLevelLinks["World1_level4"] = "Level4_AngledHomework";
		oldLevelLinks["World1_level5"] = "Level5_SmallTower";
		oldLevelLinks["World1_level6"] = "Level6_Arches";
		oldLevelLinks["World1_level7"] = "Level7_Pyramid";
		oldLevelLinks["World1_level8"] = "Level8_MiniTower";
		oldLevelLinks["World1_level9"] = "Level9_House";
		oldLevelLinks["World1_level10"] = "Level10_DogWithHat";
		oldLevelLinks["World1_level11"] = "Level11_ThreeTowers";
		oldLevelLinks["World1_level12"] = "Level12_MediumTower";
		oldLevelLinks["World1_level13"] = "Level13_HelloApple";
		oldLevelLinks["World1_level14"] = "Level14_CornerPillars";
		oldLevelLinks["World1_level15"] = "Level15_Compact";
		oldLevelLinks["World1_level16"] = "Level16_AppleBridge";
		oldLevelLinks["World1_level17"] = "Level17_MalletCorners";
		oldLevelLinks["World1_level18"] = "Level18_Busy";
		oldLevelLinks["World1_level19"] = "Level19_BigOlTower";
		oldLevelLinks["World1_level20"] = "Level20_Kaboom";


		oldLevelLinks["World2_level1"] = "Level21_BombArch";
		oldLevelLinks["World2_level2"] = "Level22_AppleChunks";
		oldLevelLinks["World2_level3"] = "Level23_BombHats";
		oldLevelLinks["World2_level4"] = "Level24_TwoByThree";
		oldLevelLinks["World2_level5"] = "Level25_HelloRuler";
		oldLevelLinks["World2_level6"] = "Level26_AppleRamp";
		oldLevelLinks["World2_level7"] = "Level27_AppleBombSandwich";
		oldLevelLinks["World2_level8"] = "Level28_ApplesOnTheEdge";
		oldLevelLinks["World2_level9"] = "Level29_RulerCross";
		oldLevelLinks["World2_level10"] = "Level30_RulerPillarTower";
		oldLevelLinks["World2_level11"] = "Level31_SlopeRulerBeams";
		oldLevelLinks["World2_level12"] = "Level32_BombsInTheBasement";
		oldLevelLinks["World2_level13"] = "Level33_WalkThePlank";
		oldLevelLinks["World2_level14"] = "Level34_DivingBoards";
		oldLevelLinks["World2_level15"] = "Level35_HugeGreenPack";
		oldLevelLinks["World2_level16"] = "Level36_CrossBeamTower";
		oldLevelLinks["World2_level17"] = "Level37_PencilSeesaw";
		oldLevelLinks["World2_level18"] = "Level38_PencilsOfDoom";
		oldLevelLinks["World2_level19"] = "Level39_RulerSkyscraper";
		oldLevelLinks["World2_level20"] = "Level40_PencilBagatelle";


		oldLevelLinks["World3_level1"] = "Level41_RulerBarriers";
		oldLevelLinks["World3_level2"] = "Level42_RoundTheOutside";
		oldLevelLinks["World3_level3"] = "Level43_GreenPencilBalance";
		oldLevelLinks["World3_level4"] = "Level44_RulerCage";
		oldLevelLinks["World3_level5"] = "Level45_TheRollingBridge";
		oldLevelLinks["World3_level6"] = "Level46_MonsterSweeper";
		oldLevelLinks["World3_level7"] = "Level47_Bagatelle2";
		oldLevelLinks["World3_level8"] = "Level48_RotorRulers";
		oldLevelLinks["World3_level9"] = "Level49_HiddenSwitch";
		oldLevelLinks["World3_level10"] = "Level50_RadioactiveMonkey";
		oldLevelLinks["World3_level11"] = "Level51_PinkWallBox";
		oldLevelLinks["World3_level12"] = "Level52_FourRulerPushers";
		oldLevelLinks["World3_level13"] = "Level53_FiveRuler";
		oldLevelLinks["World3_level14"] = "Level54_AppleFeeders";
		oldLevelLinks["World3_level15"] = "Level55_JumpTheRuler";
		oldLevelLinks["World3_level16"] = "Level56_WashingMachine";
		oldLevelLinks["World3_level17"] = "Level57_BombCorners";
		oldLevelLinks["World3_level18"] = "Level58_RulerPusherFlipper";
		oldLevelLinks["World3_level19"] = "Level59_ThreeBalancedRulers";
		oldLevelLinks["World3_level20"] = "Level60_TheSwitchMesh";

		
		
		
		
		
		
		
		
		// These world 4 keys are platform-prefixed, and convertOldStars adds the prefix that
		// matches the current GamePlayType before looking them up.
		oldLevelLinks["IOS_World4_level1"] = "Level61_HelloZeroGrav";
		oldLevelLinks["IOS_World4_level2"] = "Level62_SupersizeMe";
		oldLevelLinks["IOS_World4_level3"] = "Level63_ReboundContainer";
		oldLevelLinks["IOS_World4_level4"] = "Level64_GiantHomeworkTower";
		oldLevelLinks["IOS_World4_level5"] = "Level65_GiantHomeworkBalance";
		oldLevelLinks["IOS_World4_level6"] = "Level66_Canyonero";
		oldLevelLinks["IOS_World4_level7"] = "Level67_HomeworkRoof";
		oldLevelLinks["IOS_World4_level8"] = "Level68_HelloPerspex";
		oldLevelLinks["IOS_World4_level9"] = "Level69_TripleRulerSlide";
		oldLevelLinks["IOS_World4_level10"] = "Level70_PencilsInTheSand";
		oldLevelLinks["IOS_World4_level11"] = "Level71_WobblyTower";
		oldLevelLinks["IOS_World4_level12"] = "Level72_FiveRulerSwitch";
		oldLevelLinks["IOS_World4_level13"] = "Level73_TheBombRoom";
		oldLevelLinks["IOS_World4_level14"] = "Level74_SpinningBox";
		oldLevelLinks["IOS_World4_level15"] = "Level75_RulerShield";
		oldLevelLinks["IOS_World4_level16"] = "Level76_LandingPad";
		oldLevelLinks["IOS_World4_level17"] = "Level77_ZeroBallsGrav";
		oldLevelLinks["IOS_World4_level18"] = "Level78_NarrowRuler";
		oldLevelLinks["IOS_World4_level19"] = "Level79_ReversePyramid";
		oldLevelLinks["IOS_World4_level20"] = "Level80_StructureOnBalls";
		oldLevelLinks["IOS_World4_level21"] = "Level81_ThreeRulerDrop";
		oldLevelLinks["IOS_World4_level22"] = "Level82_BridgeComplex";
		oldLevelLinks["IOS_World4_level23"] = "Level83_Catapult";
		oldLevelLinks["IOS_World4_level24"] = "Level84_AroundTheBlock";
		oldLevelLinks["IOS_World4_level25"] = "Level85_PerspexBoxOfPain";
		
		oldLevelLinks["MAC_World4_level1"] = "Level61_HelloZeroGrav";
		oldLevelLinks["MAC_World4_level2"] = "Level62_SupersizeMe";
		oldLevelLinks["MAC_World4_level3"] = "Level63_ReboundContainer";
		oldLevelLinks["MAC_World4_level4"] = "Level64_GiantHomeworkTower";
		oldLevelLinks["MAC_World4_level5"] = "Level65_GiantHomeworkBalance";
		oldLevelLinks["MAC_World4_level6"] = "Level66_Canyonero";
		oldLevelLinks["MAC_World4_level7"] = "Level67_HomeworkRoof";
		oldLevelLinks["MAC_World4_level8"] = "Level68_HelloPerspex";
		oldLevelLinks["MAC_World4_level9"] = "Level69_TripleRulerSlide";
		oldLevelLinks["MAC_World4_level10"] = "Level70_PencilsInTheSand";
		oldLevelLinks["MAC_World4_level11"] = "Level71_WobblyTower";
		oldLevelLinks["MAC_World4_level12"] = "Level72_FiveRulerSwitch";
		oldLevelLinks["MAC_World4_level13"] = "Level73_TheBombRoom";
		oldLevelLinks["MAC_World4_level14"] = "Level74_SpinningBox";
		oldLevelLinks["MAC_World4_level15"] = "Level75_RulerShield";
		oldLevelLinks["MAC_World4_level16"] = "Level76_LandingPad";
		oldLevelLinks["MAC_World4_level17"] = "Level77_ZeroBallsGrav";
		oldLevelLinks["MAC_World4_level18"] = "Level78_NarrowRuler";
		oldLevelLinks["MAC_World4_level19"] = "Level79_ReversePyramid";
		oldLevelLinks["MAC_World4_level20"] = "Level80_StructureOnBalls";

		// Runs last because it looks up every old key in oldLevelLinks, which must already be
		// filled.
		convertOldStars ();
	}


	/// <summary>
	/// Compares one grand total of stars across every set with each playable set's starsToUnlock,
	/// and unlocks any locked set that the total reaches. It uses the silent unlock, so no
	/// achievement is reported. For example, with 40 stars earned, a set needing 30 is unlocked and
	/// a set needing 45 stays locked.
	/// </summary>
	public virtual void updateUnlockZones()
	{
		LevelManager levelManager = LevelManager.GetInstance();
		int totalStarsEarned = getAllStarsAchieved();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			if (ls.isPlayable == true) {
				
				int starsToUnlock = ls.starsToUnlock;
				
				if (isZoneUnlocked(zone) == false && starsToUnlock <= totalStarsEarned)
					unlockZoneSilent(zone);
			}
		}
	}

	/// <summary>
	/// Copies star counts from old-format keys "World&lt;w&gt;_level&lt;i&gt;_stars", for worlds 1
	/// to 5 and levels 1 to 29, into the "_stars" key of the mapped current level.
	/// </summary>
	public virtual void convertOldStars()
	{
		string platformPrefix = null;


		// Picks which world 4 table entries are used: IOS builds read "IOS_" keys and APP builds
		// read "MAC_" keys.
		GamePlayType gamePlayType = AchievementHandler.gamePlayType;
		if (gamePlayType == GamePlayType.IOS)
			platformPrefix = "IOS";
		else if (gamePlayType == GamePlayType.APP)
			platformPrefix = "MAC";


		for (int world = 1; world <= 5; world++) {
			for (int i=1; i < 30; i++) {

				string oldKey = "World" + world + "_level" + i;

				
				int stars = PlayerPrefs.GetInt(oldKey + "_stars", 0);
				
				string newKey = null;
				if (world == 4)
					newKey = (string)oldLevelLinks[platformPrefix + "_" + oldKey];
				else
					newKey = (string)oldLevelLinks[oldKey];
				
				// Writes only when the old count is nonzero and higher than the count already
				// stored under the new name, so repeated conversions never lower a score. A
				// converted level is also marked unlocked.
				if (stars != 0 && stars > PlayerPrefs.GetInt(newKey + "_stars", 0)) {
					PlayerPrefs.SetInt (newKey + "_stars", stars);
					PlayerPrefs.SetInt (newKey + "_unlock", 1);
				}
			}
		}
	}

	public virtual int getStarsForLevel(string levelName)
	{
		// Returns 0 for a level that has no stored count.
		return PlayerPrefs.GetInt(levelName+"_stars", 0);

	}

	public virtual bool areAllLevelsUnlocked()
	{
		// Only a stored value of exactly 1 counts as true.
		return (PlayerPrefs.GetInt("IsAllLevelsUnlocked", 0) == 1);
	}

	/// <summary>
	/// Unlocks the zone with achievement reporting. When allLevels is set, it also stores a
	/// "zone&lt;N&gt;_unlockalllevels" flag, which nothing in this class reads back.
	/// </summary>
	public virtual void unlockZone(int zone, bool allLevels)
	{
		unlockZone(zone);
		if (allLevels)
			PlayerPrefs.SetInt("zone" + zone + "_unlockalllevels", 1);
	}	

	/// <summary>
	/// Writes the same flag as unlockZone but reports no achievement; updateUnlockZones uses this
	/// form.
	/// </summary>
	public virtual void unlockZoneSilent(int zone)
	{
		PlayerPrefs.SetInt("zone" + zone + "_unlock", 1);		
	}
	
	public virtual void unlockZone(int zone)
	{
		PlayerPrefs.SetInt("zone" + zone + "_unlock", 1);
		// Zone indices start at zero while achievement names count from one, so zone 1 reports
		// UNLOCK_ZONE_2. Zone 0 and zones above 4 report nothing.
		switch(zone) {
		case 1 : AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2); break;
		case 2 : AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3); break;
		case 3 : AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_4); break;
		case 4 : AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_5); break;
		}
	}
	
	public virtual void lockZone(int zone)
	{
		PlayerPrefs.SetInt("zone" + zone + "_unlock", 0);		
	}
	
	public virtual bool isZoneUnlocked(int zone)
	{
		// Only a stored value of exactly 1 counts as unlocked.
		return (PlayerPrefs.GetInt("zone" + zone + "_unlock", 0) == 1);
	}	
	
	public virtual void unlockLevel(Level level)
	{
		// Level flags are stored under the level's name, the same name used for its "_stars" key.
		PlayerPrefs.SetInt(level.name + "_unlock", 1);
	}
	
	public virtual void lockLevel(Level level)
	{
		PlayerPrefs.SetInt(level.name + "_unlock", 0);
	}
	
	public virtual bool isLevelUnlocked(Level level)
	{
		return (PlayerPrefs.GetInt(level.name + "_unlock", 0) == 1);
	}
	
	/// <summary>
	/// Returns the set's starsToUnlock threshold, or 9999 for an index past the last set.
	/// </summary>
	public virtual int getLockLimit(int zone)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			return ls.starsToUnlock;
		}
		else
			return 9999;
	}

	/// <summary>
	/// Maximum possible stars: every level in every set, playable or not, multiplied by
	/// starsPerLevel. For example, 3 sets of 20 levels give 180.
	/// </summary>
	public virtual int getAllStarsTotal()
	{
		int starsTotal = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			starsTotal = starsTotal + ls.levels.length * starsPerLevel;
		}
		return starsTotal;
	}
	
	/// <summary>
	/// Sums stored stars over every level of every set, including sets not marked playable.
	/// </summary>
	public virtual int getAllStarsAchieved()
	{
		int starsTotal = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				starsTotal += PlayerPrefs.GetInt(l.name + "_stars", 0);
			}
		}
		return starsTotal;
	}
	
	/// <summary>
	/// Counts levels whose stored stars equal the literal 3. This agrees with getZoneLevelsAchieved
	/// only while starsPerLevel stays 3.
	/// </summary>
	public virtual int getAllLevelsCompleted()
	{
		int levelsCompleted = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				if (PlayerPrefs.GetInt(l.name + "_stars", 0) == 3)
					levelsCompleted++;
			}
		}
		return levelsCompleted;
	}
	
	/// <summary>
	/// Percentage of the set's levels with at least one star, using integer division that rounds
	/// down: 7 of 20 gives 35, and 2 of 3 gives 66. Out-of-range or unplayable sets report 0.
	/// </summary>
	public virtual int getZoneCompletionStatus(int zone)
	{
		int numberLevels = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			if (ls.isPlayable == true) {
				for (int level = 0; level < ls.levels.length; level++) {
					Level l = (Level) ls.levels [level];
					int stars = PlayerPrefs.GetInt (l.name + "_stars", 0);
					if (stars > 0)
						numberLevels++;
				}
				return (100 * numberLevels) / ls.levels.length;
			} else
				return 0;
		} else
			return 0;
	}


	/// <summary>
	/// Same percentage, but it counts only levels at or above starsPerLevel. A zone filled by
	/// setZoneComplete reads 100 here only if starsPerLevel is 1.
	/// </summary>
	public virtual int getZoneCompletionStatusStars(int zone)
	{
		int numberLevels = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			if (ls.isPlayable == true) {
				for (int level = 0; level < ls.levels.length; level++) {
					Level l = (Level) ls.levels [level];
					int stars = PlayerPrefs.GetInt (l.name + "_stars", 0);
					if (stars >= starsPerLevel)
						numberLevels++;
				}
				return (100 * numberLevels) / ls.levels.length;
			} else
				return 0;
		} else
			return 0;
	}
	
	/// <summary>
	/// True when every playable set has each of its levels starred at least once. Unplayable sets
	/// are skipped, and with no sets at all the result stays true.
	/// </summary>
	public virtual bool getAllZonesCompleted()
	{
		bool result = true;
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			if (ls.isPlayable == true && getZoneCompletionStatus (zone) < 100) {
				result = false;
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// Counts every level regardless of isPlayable, and returns 0 for an index past the last set.
	/// </summary>
	public virtual int getZoneStarsTotal(int zone)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			return ls.levels.length * starsPerLevel;
		}
		else
			return 0;
	}
	
	public virtual int getZoneStarsAchieved(int zone)
	{
		// Returns 0 for an index past the last set.
		int starsTotal = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				starsTotal += PlayerPrefs.GetInt(l.name + "_stars", 0);
			}
		}
		return starsTotal;
	}
	
	public virtual int getZoneLevelsTotal(int zone)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			return ls.levels.length;
		}
		else
			return 0;
	}
	
	/// <summary>
	/// Counts levels whose stars exactly equal starsPerLevel, so a stored count above the cap is
	/// not counted.
	/// </summary>
	public virtual int getZoneLevelsAchieved(int zone)
	{
		int levelsCompleted = 0;
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				if (PlayerPrefs.GetInt(l.name + "_stars", 0) == starsPerLevel)
					levelsCompleted++;
			}
		}
		return levelsCompleted;
	}
	
	/// <summary>
	/// Resets each level's "_shots" key to 0 across every set.
	/// </summary>
	public virtual void wipeShots()
	{
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				PlayerPrefs.SetInt(l.name + "_shots", 0);
			}
		}
	}

	/// <summary>
	/// Resets each level's "_unlock" flag to 0 and leaves the "_stars" counts untouched;
	/// wipeAllLevels is the method that clears star counts.
	/// </summary>
	public virtual void wipeAllStars()
	{
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				PlayerPrefs.SetInt(l.name + "_unlock", 0);
			}
		}
	}

	public virtual void wipeAllLevels()
	{
		LevelManager levelManager = LevelManager.GetInstance();
		for (int zone = 0; zone < levelManager.sets.length; zone++)
		{	
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				PlayerPrefs.SetInt(l.name + "_stars", 0);
			}
		}
	}

	/// <summary>
	/// Zeros the same old-format keys that convertOldStars reads, so a later conversion finds
	/// nothing to copy.
	/// </summary>
	public virtual void wipeAllOldStars()
	{
		//Old code stars/levels
		for (int world = 1; world <= 5; world++) {
			for (int i=1; i < 30; i++) {
				string levelName = "World" + world + "_level" + i;
				PlayerPrefs.SetInt(levelName + "_stars", 0);
			}
		}
	}
	
	/// <summary>
	/// Gives one star to every level of the set except the one at index exceptionLevel, and an
	/// index outside the set excludes no level. The skipped level keeps its stored count, so the
	/// zone reaches 100 percent only if that level already had stars.
	/// </summary>
	public virtual void setZoneNearlyComplete(int zone, int exceptionLevel)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				if (level != exceptionLevel) {
					Level l = (Level)ls.levels[level];
					PlayerPrefs.SetInt(l.name + "_stars", 1);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets exactly one star on every level, overwriting higher counts. This drives
	/// getZoneCompletionStatus to 100 but leaves getZoneCompletionStatusStars at 0 whenever
	/// starsPerLevel is above 1.
	/// </summary>
	public virtual void setZoneComplete(int zone)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				PlayerPrefs.SetInt(l.name + "_stars", 1);
			}
		}
	}
	
	/// <summary>
	/// Like setZoneNearlyComplete, but it stores starsPerLevel, so every level except the excluded
	/// one counts toward getZoneLevelsAchieved.
	/// </summary>
	public virtual void setZoneNearlyPerfect(int zone, int exceptionLevel)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				if (level != exceptionLevel) {
					Level l = (Level)ls.levels[level];
					PlayerPrefs.SetInt(l.name + "_stars", starsPerLevel);
				}
			}
		}
	}
	
	/// <summary>
	/// Stores starsPerLevel on every level of the set, which makes both completion percentages 100.
	/// </summary>
	public virtual void setZonePerfect(int zone)
	{
		LevelManager levelManager = LevelManager.GetInstance();
		if (zone < levelManager.sets.length) {
			LevelSet ls = (LevelSet)levelManager.sets[zone];
			for (int level = 0; level < ls.levels.length; level++)
			{
				Level l = (Level)ls.levels[level];
				PlayerPrefs.SetInt(l.name + "_stars", starsPerLevel);
			}
		}
	}
	
	/// <summary>
	/// Returns the single instance created at type initialization, so all callers share its fields,
	/// including scoreMode.
	/// </summary>
	public static ScoreData2 GetInstance()
	{
		return Instance;
	}
	
	public virtual void Main () {}
}
