/// <summary>
/// A weapon's rounds: those in the cage and those in reserve.
/// </summary>
public struct AmmoInfo
{
    public int CurCountAmmoInCage;

    public int CountAmmo;

    public bool UnlimitAmmo;

    public int FullAmmo
    {
        get
        {
            return CountAmmo + CurCountAmmoInCage;
        }
    }
}
