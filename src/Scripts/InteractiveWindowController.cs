/*
 * Lets a window respond to touches. Activating it limits its raycast manager to layer 12 and
 * registers it with the update center, and performUpdate passes the current touches through that
 * manager until deactivation unregisters it.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class InteractiveWindowController : MonoBehaviour
{
    public RayCastManager windowRayCastmanager;
    public InteractiveWindowController()
    {
    }

    public virtual void activateWindow()
    {
        windowRayCastmanager.layerMask = 1 << 12;
        UpdateCenter.DefaultCenter().addUpdateObject(gameObject);
    }

    public virtual void deActivateWindow()
    {
        UpdateCenter.DefaultCenter().removeUpdateObject(gameObject);
    }

    public virtual void performUpdate()
    {
        ProxyTouch[] touches = ProxyTouchManager.DefaultManager().touches();
        touches = windowRayCastmanager.updateTouch(touches);
    }

    public virtual void Main()
    {
    }
}
