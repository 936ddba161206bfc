using System;
using UnityEngine;

/// <summary>
/// Where the rest of the game finds the player: its character and the object it controls now.
/// </summary>
public static class Player
{
    private static Transform currentObject;

    /// <summary>
    /// Raised when the player's control is switched on (true) or off (false).
    /// </summary>
    public static event Action<bool> Active;

    public static CharacterInfo Info
    {
        get { return PlayerController.I != null ? PlayerController.I.PlayerTarget : null; }
    }

    /// <summary>
    /// The vehicle the player sits in; otherwise the object set here, or the character itself.
    /// </summary>
    public static Transform CurrentObjectPlayerControl
    {
        get
        {
            CharacterInfo info = Info;
            if (info != null && info.GetCarControl != null && info.GetCarControl.CharInVehicle)
            {
                return info.GetCarControl.GetCurrentVehicle().TF;
            }
            if (currentObject != null)
            {
                return currentObject;
            }
            return info != null ? info.TF : null;
        }
        set { currentObject = value; }
    }
}
