/*
 * Moves a GameObject toward a target's position and rotation on chosen axes, either snapping or
 * easing by a per-axis factor. A subclass calls ManualFollow whenever it chooses.
 * Follow.InnerFollow computes the new value for one vector, and the component applies it only when
 * the move is large enough. The component works from its own position and Euler angles, cached in
 * Awake, not from the live transform.
 */
using System;
using UnityEngine;

[Serializable]
public class Follow
{
    private const float DefaultLerp = 1.0f;
    private const float DefaultError = 0.001f;

    public bool FullLock;
    public bool HardFollow = true;
    public bool X, Y, Z;
    public float LerpX = DefaultLerp, LerpY = DefaultLerp, LerpZ = DefaultLerp;
    /// <summary>
    /// Compared with the squared distance, so the default 0.001 ignores moves shorter than about
    /// 0.0316 units.
    /// </summary>
    public float Error = DefaultError;

    /// <summary>
    /// Returns false and leaves res untouched when the move is under the threshold. Otherwise it
    /// writes the selected axes into res and returns true. oldV3 and res may be the same variable,
    /// which works because all three differences are taken before any write.
    /// </summary>
    public bool InnerFollow(ref Vector3 newV3, ref Vector3 oldV3, ref Vector3 res)
    {
        var dis = new Vector3
        {
            x = newV3.x - oldV3.x, y = newV3.y - oldV3.y,
            z = newV3.z - oldV3.z
        };
        var sqrtM = dis.x * dis.x + dis.y * dis.y + dis.z * dis.z;
        if (sqrtM < Error) return false;
        if (HardFollow)
        {
            if (X) res.x = newV3.x;
            if (Y) res.y = newV3.y;
            if (Z) res.z = newV3.z;
        }
        else
        {
            // With LerpX 0.5, an old x of 0 and a new x of 10 give 5. The default of 1 reaches the
            // target at once.
            if (X) res.x = oldV3.x + dis.x * LerpX;
            if (Y) res.y = oldV3.y + dis.y * LerpY;
            if (Z) res.z = oldV3.z + dis.z * LerpZ;
        }

        return true;
    }
}

public abstract class AbstractFollowTarget : MonoBehaviour
{
    [SerializeField] protected Follow Pos = null;
    [SerializeField] protected Follow Rot = null;

    public Transform Target;

    private Transform thisTrans;

    private Vector3 pos;
    private Vector3 rot;
    private Vector3 diff;

    /// <summary>
    /// Awake fills in default Follow settings when none were assigned.
    /// </summary>
    private void Awake()
    {
        thisTrans = transform;
        pos = thisTrans.position;
        rot = thisTrans.eulerAngles;
        if (Pos == null)
        {
            Pos = new Follow();
        }

        if (Rot == null)
        {
            Rot = new Follow();
        }
    }


    protected void FollowRotation(Vector3 newRot)
    {
        if (Rot.InnerFollow(ref newRot, ref rot, ref rot))
        {
            thisTrans.rotation = Quaternion.Euler(rot);
        }
    }

    protected void FollowPosition(Vector3 newPos)
    {
        if (Pos.InnerFollow(ref newPos, ref pos, ref pos))
        {
            thisTrans.position = pos;
        }
    }

    public void ManualFollow()
    {
        if (Target == null) return;
        if (!Pos.FullLock)
        {
            if (Pos.X || Pos.Y || Pos.Z)
            {
                FollowPosition(Target.position);
            }
        }

        if (!Rot.FullLock)
        {
            if (Rot.X || Rot.Y || Rot.Z)
            {
                FollowRotation(Target.rotation.eulerAngles);
            }
        }
    }

    public void SetCopyPos(bool x = true, bool y = true, bool z = true)
    {
        Pos.X = x;
        Pos.Y = y;
        Pos.Z = z;
    }
}
