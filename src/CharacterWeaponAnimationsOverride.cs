/*
 * A MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using Koyaanisqatsi;

public class CharacterWeaponAnimationsOverride : MonoBehaviour
{
}
