/*
 * Sets an alert window's message text and arranges its confirm and close buttons by moving them
 * along local x. SetMessage hands the text to the first DynamicText found in the window's
 * hierarchy. SetButtons picks a layout by name and places each button at x 0 or x -100. No state
 * is kept, and the components are looked up again on every call.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AlertWindowController : InteractiveWindowController
{
    public AlertWindowController()
    {
    }

    /// <summary>
    /// The window or one of its children must carry a DynamicText, because the looked-up component
    /// is cast and used at once.
    /// </summary>
    public virtual void SetMessage(string message)
    {
        GameObject display = gameObject;
        object textComponent = display.GetComponentInChildren(typeof(DynamicText));
        (textComponent as DynamicText).SetMessage(message);
    }

    /// <summary>
    /// Only "back", "ok" and "none" are recognised, and any other value leaves both buttons where
    /// they are. Only x is changed, so each button keeps its y and z.
    /// </summary>
    public virtual void SetButtons(string buttonType)
    {
        if (buttonType == "back") {
            Transform closeTransform = gameObject.GetComponentInChildren(typeof(CloseWindowButton)).transform;
            // Vector3 is a struct, so the position is copied, edited and assigned back; C# rejects
            // setting the x of a property's value directly.
            Vector3 closePosition = closeTransform.localPosition;
            closePosition.x = 0;
            closeTransform.localPosition = closePosition;
            Transform confirmTransform = gameObject.GetComponentInChildren(typeof(ConfirmWindowButton)).transform;
            Vector3 confirmPosition = confirmTransform.localPosition;
            // For "back", close sits at x 0 and confirm is moved to x -100.
            confirmPosition.x = -100;
            confirmTransform.localPosition = confirmPosition;
        }
        else if (buttonType == "ok") {
            Transform confirmTransform = gameObject.GetComponentInChildren(typeof(ConfirmWindowButton)).transform;
            Vector3 confirmPosition = confirmTransform.localPosition;
            // "ok" mirrors "back": confirm goes to x 0 and close goes to x -100.
            confirmPosition.x = 0;
            confirmTransform.localPosition = confirmPosition;
            Transform closeTransform = gameObject.GetComponentInChildren(typeof(CloseWindowButton)).transform;
            Vector3 closePosition = closeTransform.localPosition;
            closePosition.x = -100;
            closeTransform.localPosition = closePosition;
        }
        else if (buttonType == "none") {
            // For "none", both buttons go to x -100, which leaves neither at x 0.
            Transform confirmTransform = gameObject.GetComponentInChildren(typeof(ConfirmWindowButton)).transform;
            Vector3 confirmPosition = confirmTransform.localPosition;
            confirmPosition.x = -100;
            confirmTransform.localPosition = confirmPosition;
            Transform closeTransform = gameObject.GetComponentInChildren(typeof(CloseWindowButton)).transform;
            Vector3 closePosition = closeTransform.localPosition;
            closePosition.x = -100;
            closeTransform.localPosition = closePosition;
        }
    }

    public virtual void Main()
    {
    }
}
