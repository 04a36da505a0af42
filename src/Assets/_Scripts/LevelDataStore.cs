using System;
using UnityEngine;

// The level data (prefab "LevelData/LevelManagerStore"), read by LevelManager.
// Per platform p: sets at [p*15+set]; levels at [p*100*20 + set*100 + level].
[System.Serializable]
public class LevelDataStore : MonoBehaviour {
	public	int[]			platformNumSets;
	public	int[]			setNumLevels;
	public	GameObject[]	setCharacterBlock;
	public	GameObject[]	setBackgroundHighRes;
	public	GameObject[]	setBackgroundLowRes;
	public	int[]			tokensCost;
	public	int[]			starsToUnlock;
	public	int[]			setDisplayColumns;
	public	string[]		allLevelNames;
	public	int[]			allLevelPerfectData;
}
