/*
 * Takes an amount, armor-bypass flag, source object and owner, alongside a CanDamage query.
 */
using UnityEngine;

public interface IDamageReceiver
{
    bool CanDamage { get; }
    void SetDamage(float dmg, bool ignoreArmor, GameObject source, IOwner owner);
}
