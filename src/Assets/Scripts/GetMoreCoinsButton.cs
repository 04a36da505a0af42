/*
 * Opens the BuyTokenBookTapjoy window when pressed, and ignores further presses until unuse runs
 * one second later.
 */
using System;
using UnityEngine;


[Serializable]
public class GetMoreCoinsButton : RollOverButton
{

	public bool isUsed;

	public GetMoreCoinsButton()
	{
	}

	public override void doAction()
	{
		if (!isUsed)
		{
			isUsed = true;
			WindowSystem.GetInstance().launchWindow("BuyTokenBookTapjoy");
			// Invoke finds unuse by its name string.
			Invoke("unuse", 1f);
		}
	}

	public virtual void unuse()
	{
		isUsed = false;
	}

	public override void Main()
	{
	}
}
