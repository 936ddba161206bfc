/*
 * A trigger zone tagged with an object type and ID. On entry, it asks the building controller to
 * enter that object and passes a callback that reports the opening to analytics.
 */
using System;
using UnityEngine;

public class MapInteractiveObject : TriggerZone
{
    public ObjectType Type;
    public int ID;

    protected void Awake()
    {
        Enter += EnterToZone;
    }

    void AnalyticMessage()
    {
        AnalyticMessages.OpenInteractiveBulding(Type.ToString());
    }

    protected virtual void EnterToZone()
    {
        if (ControllerEnterToBuilding.I)
        {
            ControllerEnterToBuilding.I.EnterToInteractive(Type, ID, AnalyticMessage);
        }
    }
}
