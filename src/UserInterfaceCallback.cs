using System;

/// <summary>
/// The game panel's buttons. Each starts as an empty delegate, so it can be raised without a check.
/// </summary>
public static class UserInterfaceCallback
{
    public static Action<int, bool> ClickAttack = (id, state) => { };
    public static Action ClickReload = () => { };
    public static Action ClickJump = () => { };
    public static Action ClickCrouch = () => { };
    public static Action ClickAim = () => { };
    public static Action ClickButtonVeh = () => { };
}
