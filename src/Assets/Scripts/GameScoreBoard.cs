/*
 * Every method of this component has an empty body, so calls to show, hide, the level-end methods
 * or the score setters change nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class GameScoreBoard : MonoBehaviour
{

	public GameScoreBoard()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void setScoreString(string str)
	{
	}

	public virtual void endLevelSuccess()
	{
	}

	public virtual void endLevelFailure()
	{
	}

	public virtual void show()
	{
	}

	public virtual void hide()
	{
	}

	public virtual void setShotsTaken(int shots, int best, bool success, bool better)
	{
	}

	public virtual void setTotalDisplay(string str)
	{
	}

	public virtual void Main()
	{
	}
}
