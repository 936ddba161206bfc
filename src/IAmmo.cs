/// <summary>
/// Ammunition contract with a total count and a loaded cage, fill and empty checks, additions to
/// each, and a cage reload.
/// </summary>
public interface IAmmo {
    bool IsFullAmmo {get;}
    bool IsFullEmpty {get;}
    bool IsEmptyCage {get;}
    bool IsFullCage {get;}

    void AddCountAmmo(int count);
    void AddCageAmmo(int count);
    void ReloadCage();
    AmmoInfo Ammo {get;}
}
