/*
 * A button that closes the current window and ignores further presses for one second after each
 * accepted press.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class CloseWindowButton : RollOverButton
{
    private bool isUsed = false;
    public CloseWindowButton()
    {
    }

    public override void doAction()
    {
        if (!isUsed) {
            base.doAction();
            isUsed = true;
            // Invoke calls the reset by name, so renaming unuse would leave the button locked
            // after its first press.
            Invoke("unuse", 1);
            WindowSystem.GetInstance().closeWindow();
        }
    }

    public virtual void unuse()
    {
        isUsed = false;
    }

    public virtual void Main()
    {
    }
}
