namespace GlobalEnums
{
    /// <summary>
    /// CUSTOM shoots at the crosshair target; HALLWAY is the hallway shoot-out with its delayed shot.
    /// </summary>
    public enum WeaponMode
    {
        CUSTOM,
        HALLWAY
    }
}
