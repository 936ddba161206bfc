/*
 * Holds lag and time-scale settings that have no effect at run time, because Start destroys this
 * component.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class Lags : MonoBehaviour
{
    public bool IsLags;
    public int Count;
    public int CountFPS = 10;

    public bool FixFPS;
    public bool IsSpeedTime;
    public float TimeScale = 1f;

    private int curFPS;

    private bool dity_FixFPS;

    void Start()
    {
        Destroy(this);
    }

    [ContextMenu("FF")]
    void DisableShadows()
    {
        // The true argument also takes in inactive children, so every mesh renderer below here
        // stops casting and receiving shadows.
        var renderers  = GetComponentsInChildren<MeshRenderer>(true);
        foreach (var meshRenderer in renderers)
        {
            meshRenderer.receiveShadows = false;
                meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }
}
