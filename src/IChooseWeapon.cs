/*
 * Weapon selection contract: the current weapon with its kind and subtype, setters by kind or
 * subtype, a family check, change events, and a method that fills a ref array and returns a count.
 */
using System;

public interface IChooseWeapon
{
    event Action ChangeCurrentWeapon;
    event Action<GlobalWeapon> ChangeWeaponData;
    event Action ChangeCurrentWeaponData;

    WeaponsKinds CurrentTypeWeapon { get; }
    GlobalWeapon CurrentWeapon { get; }
    WeaponsSubTypes CurrentSubTypeWeapon { get; }

    void SetCurrentWeapon(WeaponsSubTypes subtype);
    void SetCurrentWeapon(WeaponsKinds kind);
    bool CheckChosenWeaponInFamily(WeaponsSubTypes subType);

    int GetChoosedInFamilies(ref GlobalWeapon[] weapons);
}
