/*
 * Dispatches incoming effects to per-type handlers: a subclass fills effectReceivers, indexed by
 * each effect's EffectType, and uniqueEffectReceivers, keyed by type for values past the array's
 * end. SetEffects and SetEffect check CanTakeEffects once, then pass each effect to
 * InnerSetEffect, which drops null effects and types with no handler. Both collections must exist
 * before the first call, because CanTakeEffects reads their sizes.
 */
using System.Collections.Generic;
using Effects;
using UnityEngine;

public abstract class EffectReceiver<T> : MonoBehaviour where T :IEffectType
{
    #region Fields And Properties

    protected const int defUniqueEffects = 1;
    protected IEffectTest<T>[] effectReceivers;
    protected Dictionary<int, IEffectTest<T>> uniqueEffectReceivers;
    public bool CanTakeEffects
    {
        get
        {
            // True only while takeEffects is set and at least one collection has an entry; an
            // array holding only nulls still counts, because only its length is checked.
            return takeEffects && (effectReceivers.Length > 0 || uniqueEffectReceivers.Count > 0);
        }
        set
        {
            takeEffects = value;
        }
    }
    #endregion

    public virtual void SetEffects( T[] effects, GameObject target)
    {
        if(!CanTakeEffects || effects == null)
        {
            return;
        }

        for(int i = 0; i < effects.Length; i++)
        {
            InnerSetEffect(effects[i], target);
        }
    }

    public virtual void SetEffect(T effect, GameObject target)
    {
        if(!CanTakeEffects)
        {
            return;
        }
        InnerSetEffect(effect, target);
    }

    private void InnerSetEffect(T effect, GameObject target)
    {
        if(effect == null)
        {
            return;
        }

        var type = effect.EffectType;

        // With an array of length 4, type 2 uses slot 2, while type 7 goes to the dictionary
        // lookup.
        if(effectReceivers.Length > type)
        {   
            if(effectReceivers[effect.EffectType] == null)
            {
                return;
            }
            effectReceivers[effect.EffectType].Set(effect, target);
            return;
        }else
        {
            if(type == 0)
            {
                return; // Hardcode
            }

            IEffectTest<T> receiver;
            if(uniqueEffectReceivers.TryGetValue(type, out receiver))
            {
                receiver.Set(effect, target);
            }
        }
    }
    
    #region Events callbacks

    public IOwner Owner
    {
        get
        {
            return null;
        }
    }

    [SerializeField]
    protected bool takeEffects = true;
    #endregion
}
