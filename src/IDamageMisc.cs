/*
 * Two settable flags, Immortal and Invulnerable, which IDamageReceiver2 inherits.
 */
using UnityEngine;

public interface IDamageMisc {
    bool Immortal {get; set;}
    bool Invulnerable {get; set;}
}
