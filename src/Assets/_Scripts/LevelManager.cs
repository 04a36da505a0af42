/*
 * Builds the level catalogue once, in the static instance's constructor, from the LevelDataStore
 * prefab loaded from Resources, then tracks the current set and level. Set data comes from flat
 * per-platform arrays and level names from one flat array. The result also turns CurrencyManager's
 * isEnabled on or off. Every navigation method reads currentSetId and currentLevelId, so callers
 * set or advance those before asking for the current, next or previous level.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LevelManager {

	/// <summary>
	/// Created when the class initialises, so the Resources prefab must exist before LevelManager
	/// is first used; GetInstance returns this single object.
	/// </summary>
	private static	LevelManager	Instance = new LevelManager();

	
	private LevelDataStore			levels;
	public	UnityScript.Lang.Array	sets;
	public	int						currentSetId;
	public	int						currentLevelId;
	public	int						platformId;
	
	public LevelManager() {
		sets=new UnityScript.Lang.Array();
		
		GameObject tempResource=(Resources.Load("LevelData/LevelManagerStore") as GameObject);
		levels=(tempResource.GetComponent(typeof(LevelDataStore)) as LevelDataStore);
		platformId=0;
		
		// With platformId 0, set i reads slot i of each per-set array; any other platform would
		// start at slot platformId*15.
		int numSets=levels.platformNumSets[platformId];
		bool hasPurchaseLevels=false;
		for(int i=0;i<numSets;i++) {
			LevelSet newSetData=new LevelSet();
			int numLevels=levels.setNumLevels[platformId*15+i];
			newSetData.characterBlock=levels.setCharacterBlock[platformId*15+i];
			newSetData.backgroundHighRes=levels.setBackgroundHighRes[platformId*15+i];
			newSetData.backgroundLowRes=levels.setBackgroundLowRes[platformId*15+i];
			newSetData.tokensCost=levels.tokensCost[platformId*15+i];
			//enables for purchase or not
			if(newSetData.tokensCost != -1) {
				hasPurchaseLevels=true;
			}
			newSetData.starsToUnlock=levels.starsToUnlock[platformId*15+i];
			// A value of -1 makes the set unplayable; any other value keeps the constructor
			// default of playable.
			if(newSetData.starsToUnlock == -1) {
				//Sets are locked
				newSetData.isPlayable=false;
			}
			newSetData.displayColumns=levels.setDisplayColumns[platformId*15+i];
			for (int j=0;j<numLevels; j++) {
				// Names are stored 100 slots per set and 2000 per platform: platform 0, set 2,
				// level 5 reads slot 205. An empty name stores no Level at that index.
				int fullIndex=platformId*100*20+i*100+j;
				if(levels.allLevelNames[fullIndex] != "") {
					Level newLevelData=new Level();
					newLevelData.name=levels.allLevelNames[fullIndex];
					newLevelData.perfectStars=levels.allLevelPerfectData[fullIndex];
					newSetData.levels[j]=newLevelData;
				}
			}
			sets.Add(newSetData);
		}
		
		CurrencyManager.GetInstance().isEnabled=hasPurchaseLevels;
	}
	
	public virtual LevelSet GetCurrentLevelSet() {
		return (LevelSet)sets[currentSetId];
	}
	
	public virtual Level GetCurrentLevel() {
		return (Level)(sets[currentSetId] as LevelSet).levels[currentLevelId];
	}
	
	public virtual Level GetLevel(int levelNumber) {
		return (Level)(sets[currentSetId] as LevelSet).levels[levelNumber];
	}
	
	/// <summary>
	/// Adds the level counts of all earlier sets to the current index: sets of 10 and 12 levels,
	/// currentSetId 2 and currentLevelId 3 give 25.
	/// </summary>
	public virtual int GetTotalLevelId() {
		int returnId=currentLevelId;
		for(int i=0;i<currentSetId;i++) {
			LevelSet tempLevelSet=(LevelSet)sets[i];
			returnId=returnId+tempLevelSet.levels.length;
		}
		return returnId;
	}
	
	/// <summary>
	/// Level 0 steps back to the last level of the previous set; on set 0 it returns null.
	/// </summary>
	public virtual Level GetPreviousLevel(int levelNumber) {
		if(levelNumber == 0) {
			if(currentSetId == 0) { //On first level
				return null;
			} else {
				return ((Level)(sets[currentSetId-1] as LevelSet).levels[(sets[currentSetId-1] as LevelSet).levels.length-1]);
			}
		} else {
			return (Level)(sets[currentSetId] as LevelSet).levels[levelNumber-1];
		}
	}
	
	public virtual Level GetNextLevel() {
		Debug.Log("GetNextLevel - currentLevelId:"+currentLevelId+", currentSetId:"+currentSetId);
		// At the end of a set it moves to the first level of the next set, returning null if this
		// is the last set or the next set has no levels.
		if(currentLevelId == (sets[currentSetId] as LevelSet).levels.length-1) {
			if(currentSetId == sets.length-1 || (sets[currentSetId+1] as LevelSet).levels.length == 0) { //On last level
				return null;
			} else {
				return (Level)(sets[currentSetId+1] as LevelSet).levels[0];
			}
		} else {
			return (Level)(sets[currentSetId] as LevelSet).levels[currentLevelId+1];
		}
	}
	
	/// <summary>
	/// Clamps at the last level of the current set and does not move to the next set; IncrementSet
	/// advances the set separately.
	/// </summary>
	public virtual void IncrementLevel() {
		currentLevelId++;
		if(currentLevelId > (sets[currentSetId] as LevelSet).levels.length-1) {
			currentLevelId=(sets[currentSetId] as LevelSet).levels.length-1;
		}
	}
	
	public virtual void IncrementSet() {
		currentSetId++;
		if(currentSetId > sets.length-1) {
			currentSetId=sets.length-1;
		}
	}
	
	/// <summary>
	/// Returns null rather than clamping when no later set exists.
	/// </summary>
	public virtual LevelSet GetNextSet() {
		if((currentSetId+1) >= sets.length) {
			return null;
		} else {
			return (LevelSet)sets[currentSetId+1];
		}
	}
	
	public virtual Level GetLastLevelInSet(int setId) {
		// A negative setId returns null.
		if(setId >= 0) {
			int lastLevel = (sets[setId] as LevelSet).levels.length-1;
			Level tempLevel=(Level)(sets[setId] as LevelSet).levels[lastLevel];
			return tempLevel;
		} else {
			return null;
		}
	}
	
	public virtual bool IsEndOfSet() {
		return (currentLevelId == (sets[currentSetId] as LevelSet).levels.length-1);
	}
	
	public static LevelManager GetInstance () {
		return Instance;
	}
}
