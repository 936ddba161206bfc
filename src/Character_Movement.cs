/*
 * Holds serializable settings for moving a character or the camera between two transforms.
 * CamMovement drives the shared FlyingCamImproved instance: it enables the camera, places it at
 * the start, then either flies it to the end or jumps straight there.
 */
using UnityEngine;

[System.Serializable]
public class CharMovement
{
    public Transform start;
    public Transform end;
    public TypeLinearMove movementType = TypeLinearMove.Walk;
}

[System.Serializable]
public class CamMovement
{
    public Transform start;
    public Transform end;
    FlyingCamImproved cam;
    public float time = 1.0f;
    public void Init(FlyingCamImproved caam)
    {
        cam = FlyingCamImproved.I;
    }
    
    public void DoMovement(System.Action act = null)
    {

        if (cam == null)
            cam = FlyingCamImproved.I;

        if (!cam.enabled)
            cam.enabled = true;
        if (start == null)
        {
            if (end == null)
            {
                Debug.Log("Empty cam movement");
                return;
            }
            else
            {
                // With only an end set, that end is used as the start, so the camera just
                // relocates there.
                start = end;
                end = null;
            }
        }
        if (end == null)
        {
            cam.Relocate(start);
        }
        else if (time > 0)
        {
            cam.Relocate(start);
            // Speed is the reciprocal of the duration; for example, time 2 gives speed 0.5.
            cam.FlySpeed = 1f / time;
            cam.FlyFromTo(end, act);
        }
        else
        {
            // A zero or negative time jumps straight to the end and runs the callback at once.
            cam.Relocate(end);
            if (act != null) act();
        }
    }
}
