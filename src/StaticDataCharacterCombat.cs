/*
 * Counts the CharacterWeaponCombat actions once, when the class is first used.
 */
using System;

public static class StaticDataCharacterCombat
{
    public static readonly int CountCharacterWeaponActions = Enum.GetValues(typeof(CharacterWeaponCombat)).Length;
}
