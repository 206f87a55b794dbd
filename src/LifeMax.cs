/*
 * A window subclass whose OK and close actions both close it; Escape keeps base behavior.
 */
using UnityEngine;

public class LifeMax : BaseWindow
{
    public LifeMax()
    {

    }

    protected override void Init()
    {
        
    }

    /// <summary>
    /// OK only closes, by routing through PressClose.
    /// </summary>
    void PressOk()
    {
        PressClose();
    }
    void PressClose()
    {
        CloseWindow();
    }

    protected override void OnPressEscape()
    {
        base.OnPressEscape();
    }
}
