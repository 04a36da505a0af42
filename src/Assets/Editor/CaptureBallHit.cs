using System;
using UnityEngine;
/// <summary>
/// Used to fix bug with the block that wasn't a model. It wouldn't activate the hit animation.
/// The Capture Ball uses a raycast to look for the block that we are really interested. Since
/// the model is a children of the colliders and some where got worked around. But in the main
/// block class when children colliders were found, a component like this would be added. If it found
/// us, it would take the hit and send it to the proxy target. This is slightly slow when the ball has high 
/// velocity. Perhaps the collider is called one frame after the block has been moved, so the hit doesn't occur.
/// </summary>
[Serializable]
public class CaptureBallHit : MonoBehaviour
{
	public BlockBase proxyTarget;
	public virtual void hitByBall (ContactPoint contact)
	{
		if(proxyTarget != null)proxyTarget.hitByBall(contact);
	}
}
