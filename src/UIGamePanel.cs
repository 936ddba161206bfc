using System;
using UnityEngine;

/// <summary>
/// The in-game controls. Their presses go out through UserInterfaceCallback.
/// </summary>
public class UIGamePanel : MonoBehaviour
{
    public const int ButtonAim = 0;
    public const int ButtonJump = 1;
    public const int ButtonCrouch = 2;
    public const int ButtonReload = 3;

    public const int ButtonVehicle = 0;
    public const int ButtonMiniMap = 1;

    public static UIGamePanel I;

    public ButtonAttack AttackButton;
    public MobileJoystick MoveJoystick;

    /// <summary>
    /// Aim, jump, crouch and reload.
    /// </summary>
    public UIPointerDownUpElements ButtonsCharControl;

    /// <summary>
    /// Getting in or out of a vehicle, and the mini-map.
    /// </summary>
    [SerializeField] private UIPointerDownUpElements ButtonsCommon;

    public CarEnterButton CEB;

    public event Action ClickButtonMiniMap;

    private void Awake()
    {
        I = this;
        AttackButton.Callback += OnClickAttack;
        ButtonsCharControl.Callback += OnClickCharControl;
        ButtonsCommon.Callback += OnClickCommon;
    }

    private void OnDestroy()
    {
        AttackButton.Callback -= OnClickAttack;
        ButtonsCharControl.Callback -= OnClickCharControl;
        ButtonsCommon.Callback -= OnClickCommon;
    }

    private void OnClickAttack(int id, bool state)
    {
        UserInterfaceCallback.ClickAttack(id, state);
    }

    /// <summary>
    /// A button counts when it is let go.
    /// </summary>
    private void OnClickCharControl(int id, bool state)
    {
        if (state)
        {
            return;
        }
        switch (id)
        {
            case ButtonAim:
                UserInterfaceCallback.ClickAim();
                break;
            case ButtonJump:
                UserInterfaceCallback.ClickJump();
                break;
            case ButtonCrouch:
                UserInterfaceCallback.ClickCrouch();
                break;
            case ButtonReload:
                UserInterfaceCallback.ClickReload();
                break;
        }
    }

    private void OnClickCommon(int id, bool state)
    {
        if (state)
        {
            return;
        }
        if (id == ButtonVehicle)
        {
            UserInterfaceCallback.ClickButtonVeh();
        }
        else if (id == ButtonMiniMap && ClickButtonMiniMap != null)
        {
            ClickButtonMiniMap();
        }
    }

    /// <summary>
    /// In a vehicle the on-foot buttons give way and the vehicle button shows getting out; the
    /// stick stays, as it steers the vehicle.
    /// </summary>
    public void CarUI(bool state)
    {
        MoveJoystick.Show();
        ButtonsCharControl.gameObject.SetActive(!state);
        CEB.SetSprite(state);
    }
}
