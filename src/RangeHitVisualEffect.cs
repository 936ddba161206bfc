/*
 * A subclass of MyEffect that declares no members of its own.
 */
using UnityEngine;

public class RangeHitVisualEffect : MyEffect
{
}
