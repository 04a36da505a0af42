/*
 * A MonsterBlock whose collision enter and stay handlers do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class StickyMonsterBlock : MonsterBlock
{
	public override void OnCollisionEnter (Collision col)
	{
	}
	
	public virtual void OnCollisionStay (Collision col)
	{
	}
	
	
}
