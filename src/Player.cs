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
    /// The character itself, or the vehicle it drives once that is set here.
    /// </summary>
    public static Transform CurrentObjectPlayerControl
    {
        get
        {
            if (currentObject != null)
            {
                return currentObject;
            }
            return Info != null ? Info.TF : null;
        }
        set { currentObject = value; }
    }
}
