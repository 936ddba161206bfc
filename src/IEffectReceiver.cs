/*
 * Takes one effect or an array for a target GameObject, with an owner and a CanTakeEffects flag.
 */
using UnityEngine;

public interface IEffectReceiver {
    IOwner Owner {get;}
    bool CanTakeEffects {get;}

    void SetEffects(MyEffect[] effects, GameObject target);
    void SetEffect (MyEffect effect, GameObject target);
}
