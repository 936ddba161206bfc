/*
 * Event data for damage: the amounts, an armor-bypass flag, the subject object and the owner.
 * SetDamage and Set return the same instance so calls chain, as in new DamageArgs().SetDamage(10,
 * 8).Set(true).
 */
using System;
using UnityEngine;

public class DamageArgs : EventArgs
{
    public OutDamageInfo Dmg;
    public int InDmg;
    public int ReceiverDmg;
    public bool IgnoreArmor;
    public GameObject Subject;
    public IOwner Owner;
    
    public DamageArgs()
    {
    }
    
    public DamageArgs SetDamage(int inDmg, int recvDmg)
    {
        InDmg = inDmg;
        ReceiverDmg = recvDmg;        
        return this;
    }
    
    public DamageArgs Set(bool ignoreArmor, GameObject subject = null, IOwner owner = null)
    {
        IgnoreArmor = ignoreArmor;
        Subject = subject;
        Owner = owner;
        return this;
    }
}
