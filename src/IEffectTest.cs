/*
 * Generic contract setting an effect of type T on a target GameObject.
 */
using UnityEngine;

public interface IEffectTest<T> {
    void Set(T effect, GameObject target);
}
