/*
 * Shows one window at a time, built from a Resources prefab. Launching always closes the current
 * window first. Closing destroys the window, clears any pending confirm callback and posts
 * OnUnLockInteraction whenever a window was open. The overloads that take a message fill an
 * AlertWindowController on the new window, if it has one. The single instance is created on first
 * request and is not kept across scene loads.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class WindowSystem : MonoBehaviour
{
    private static WindowSystem instance;
    public GameObject currentWindow;
    private Action confirmCallback;

    public static WindowSystem GetInstance()
    {
        if (!instance)
        {
            GameObject obj = new GameObject("WindowSystem");
            instance = obj.AddComponent(typeof(WindowSystem)) as WindowSystem;
        }
        return instance;
    }

    // opens the window prefab (Resources/<windowName>); a window with its own input (InteractiveWindowController) locks the scene's interaction meanwhile
    public virtual void launchWindow(string windowName)
    {
        closeWindow();
        currentWindow = (GameObject) UnityEngine.Object.Instantiate(Resources.Load(windowName));
        // Unity names an instantiated copy "<name>(Clone)"; renaming it gives it the prefab's own
        // name.
        currentWindow.name = windowName;
        InteractiveWindowController controller = currentWindow.GetComponent(typeof(InteractiveWindowController)) as InteractiveWindowController;
        if (controller != null)
        {
            controller.activateWindow();
            NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnLockInteraction");
        }
    }

    // an alert: the message, with the buttons "ok" (confirm only), "back" (close only) or "none"
    public virtual void launchWindow(string windowName, string message, string buttons)
    {
        launchWindow(windowName);
        AlertWindowController alert = currentWindow.GetComponent(typeof(AlertWindowController)) as AlertWindowController;
        if (alert != null)
        {
            alert.SetMessage(message);
            alert.SetButtons(buttons);
        }
    }

    // a question: the message with both buttons; confirming calls the callback
    public virtual void launchWindow(string windowName, string message, ICallable callback)
    {
        // The ICallable is wrapped in an Action that calls it with no arguments, so both question
        // overloads share one path.
        launchWindow(windowName, message, delegate { callback.Call(new object[0]); });
    }

    public virtual void launchWindow(string windowName, string message, Action callback)
    {
        launchWindow(windowName);
        AlertWindowController alert = currentWindow.GetComponent(typeof(AlertWindowController)) as AlertWindowController;
        if (alert != null)
            alert.SetMessage(message);
        // Stored after launchWindow, because the closeWindow it runs clears this field.
        confirmCallback = callback;
    }

    public virtual void confirmWindow()
    {
        // Read before closeWindow clears the field. It is run only after the window is gone, so
        // the callback may itself open another window.
        Action callback = confirmCallback;
        closeWindow();
        if (callback != null)
            callback();
    }

    public virtual void closeWindow()
    {
        confirmCallback = null;
        if (currentWindow == null)
            return;
        InteractiveWindowController controller = currentWindow.GetComponent(typeof(InteractiveWindowController)) as InteractiveWindowController;
        if (controller != null)
            controller.deActivateWindow();
        // Destroy takes effect later in the frame; the field is cleared at once so the next launch
        // does not touch the dying window.
        UnityEngine.Object.Destroy(currentWindow);
        currentWindow = null;
        NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnUnLockInteraction");
    }

    public virtual void Main()
    {
    }
}
