/*
 * Serializable record holding a level's name and perfectStars value, passed to level-select
 * blocks.
 */
using UnityEngine;

[System.Serializable]
public class Level {
	public string name;
	public int perfectStars;
}
