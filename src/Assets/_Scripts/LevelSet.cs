/*
 * Holds one set's levels and display data; a new set starts with an empty level list, one display
 * column and isPlayable true.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LevelSet {
	public UnityScript.Lang.Array levels;
	public GameObject characterBlock;
	public GameObject backgroundHighRes;
	public GameObject backgroundLowRes;
	public int displayColumns;
	public int tokensCost;
	public int starsToUnlock;
	public bool isPlayable;
	
	public LevelSet() {
		levels=new UnityScript.Lang.Array();
		displayColumns=1;
		isPlayable=true;
	}
}
