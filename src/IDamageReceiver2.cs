/*
 * Damage receiver taking one IncomeDamageInfo, with a TakenDamage event and the IDamageMisc flags.
 */
using System;
using UnityEngine;

public interface IDamageReceiver2 : IDamageMisc
{
    event EventHandler<DamageArgs> TakenDamage;
    bool CanDamage {get;}
    void SetDamage(IncomeDamageInfo income);
}
