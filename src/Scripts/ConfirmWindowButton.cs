/*
 * A button that confirms the current window and ignores further presses for one second after each
 * accepted press.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class ConfirmWindowButton : RollOverButton
{
    private bool isUsed = false;
    public ConfirmWindowButton()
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
            WindowSystem.GetInstance().confirmWindow();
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
