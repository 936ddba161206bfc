/*
 * Holds, per weapon kind, the animation clips laid over the character's defaults, reachable
 * through the static I.
 */
using System;
using UnityEngine;

/// <summary>
/// The animations that each weapon puts over the character's default ones.
/// </summary>
public class CharacterWeaponData : MonoBehaviour
{
    public static CharacterWeaponData I;

    [Serializable]
    public class WeaponAnimations
    {
        public WeaponsKinds Kind;
        public AnimationClip[] Anims;
    }

    [SerializeField] private WeaponAnimations[] weapons;

    private void Awake()
    {
        I = this;
    }

    public WeaponAnimations GetWeaponAnimations(WeaponsKinds kind)
    {
        // Linear search that returns the first entry of that kind, or null when none matches.
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].Kind == kind)
            {
                return weapons[i];
            }
        }
        return null;
    }
}
