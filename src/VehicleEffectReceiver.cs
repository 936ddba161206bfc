/*
 * Receives effects for a vehicle and passes damage effects to the IDamageReceiver on the same
 * object at a reduced rate. Start builds the dispatch tables: an array sized to the number of
 * effect types with only slot 0 holding a damage handler, and an empty unique-type dictionary, so
 * effects of other types are dropped. The damage handler scales each DamageEffect by Percent for
 * the call, then restores its value.
 */
using System.Collections.Generic;
using UnityEngine;
using Effects;

public sealed class VehicleEffectReceiver : EffectReceiver<MyEffect>, IEffectReceiver
{
    #region Fields And Properties

    private static readonly IEffectTest<MyEffect> dmgReceiver = new VehicleDamageReceiver();
    private static readonly IEffectTest<MyEffect> forceReceiver = new VehiclePhysicsForceReceiver();
    public float Percent = 0.5f;
    #endregion

    #region Events callbacks
    
    /// <summary>
    /// These explicit interface members forward to the inherited Owner and CanTakeEffects.
    /// </summary>
    IOwner IEffectReceiver.Owner{get{return Owner;}}
    
    bool IEffectReceiver.CanTakeEffects
    {
        get
        {
            return CanTakeEffects;
        }
    }

    void Start()
    {
        // The tables are unset until this runs, so effects must not arrive before Start.
        InitReceivers();
    }
    #endregion

    #region CalculationsAndOtherMethods

    public override void SetEffects(MyEffect[] effects, GameObject target)
    {
        base.SetEffects(effects, target);
    }

    public override void SetEffect(MyEffect effect, GameObject target)
    {
        base.SetEffect(effect, target);
    }
    #endregion
    
    #region Init

    private void InitReceivers()
    {
        effectReceivers = new IEffectTest<MyEffect>[MyEffect.CountTypeEffects];
        // Effects of type 0 reach the damage handler; other types below the array length find null
        // and are ignored.
        effectReceivers[0] = new VehicleDamageReceiver(GetComponent<IDamageReceiver>(), this);
        uniqueEffectReceivers = new Dictionary<int,IEffectTest<MyEffect>>(defUniqueEffects);
    }
    #endregion

    private class VehicleDamageReceiver : IEffectTest<MyEffect>
    {
        IDamageReceiver dmgReceiver;
        VehicleEffectReceiver eff;

        public VehicleDamageReceiver() {}
        public VehicleDamageReceiver(IDamageReceiver receiver, VehicleEffectReceiver effRec)
        {
            dmgReceiver = receiver;
            eff = effRec;
        }
        
        public void SetReceiver(IDamageReceiver receiver)
        {
            dmgReceiver = receiver;
        }

        public void Set(MyEffect effect, GameObject target)
        {
           var damageEffect = effect as DamageEffect;
           // Effects that are not a DamageEffect are ignored.
           if(damageEffect == null)
           {
               return;
           }
           
           // Scales the damage for this hit only: at 0.5, damage 40 deals 20, and the effect keeps
           // its 40 for the next receiver.
           float damage = damageEffect.Damage;
           damageEffect.Damage *= eff.Percent;
           damageEffect.SetDamage(dmgReceiver);
           damageEffect.Damage = damage;
        }
    }
    
    private class VehiclePhysicsForceReceiver : IEffectTest<MyEffect>
    {
        public void Set(MyEffect effect, GameObject target)
        {
            
        }
    }
}
