using System;
using UnityEngine;

/// <summary>
/// Cut-scene camera: jumps to a place, or flies from where it is to another place at FlySpeed
/// (parts of the way per second).
/// </summary>
public class FlyingCamImproved : MonoBehaviour
{
    public static FlyingCamImproved I;

    public float FlySpeed = 1f;

    private Transform thisTrans;
    private Vector3 fromPos;
    private Quaternion fromRot;
    private Transform flyTarget;
    private Action onArrive;
    private float progress;

    private void Awake()
    {
        I = this;
        thisTrans = transform;
    }

    public void Relocate(Transform place)
    {
        flyTarget = null;
        thisTrans.position = place.position;
        thisTrans.rotation = place.rotation;
    }

    /// <summary>
    /// act runs on arrival.
    /// </summary>
    public void FlyFromTo(Transform to, Action act = null)
    {
        fromPos = thisTrans.position;
        fromRot = thisTrans.rotation;
        flyTarget = to;
        onArrive = act;
        progress = 0f;
    }

    private void Update()
    {
        if (flyTarget == null)
        {
            return;
        }
        progress = Mathf.Min(progress + TimeManager.TimeDeltaTime * FlySpeed, 1f);
        thisTrans.position = Vector3.Lerp(fromPos, flyTarget.position, progress);
        thisTrans.rotation = Quaternion.Slerp(fromRot, flyTarget.rotation, progress);
        if (progress >= 1f)
        {
            flyTarget = null;
            Action act = onArrive;
            onArrive = null;
            if (act != null)
            {
                act();
            }
        }
    }
}
