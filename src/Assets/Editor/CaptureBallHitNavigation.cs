using System;
using UnityEngine;
/// <summary>
/// Capture ball hit navigation. Converted from Capture
/// </summary>
[Serializable]
public class CaptureBallHitNavigation : MonoBehaviour
{
	public NavigationBlock proxyTarget;
	public virtual void hitByBall (ContactPoint contact)
	{
	}
}
