/*
 * Holds one character's movement input and state. Inspector-visible tuning flags sit beside
 * runtime-only vectors, rotations and integer state arrays. The constructor sizes each array from
 * a CountEnums count. Clear zeroes those arrays in place. Update refreshes the root-motion deltas,
 * position and target-matching flag from the Animator and Transform once per call.
 */
using System;
using UnityEngine;

[Serializable]
public class InputThirdCharacter
{
    public bool AutoGetUp = true;
    public bool UseRotDir = true;
    public bool SmoothRot = true;
    public float DampAnim;
    public bool DisableRotation;
    public bool MatchTarget;

    /// <summary>
    /// Fields marked NonSerialized are skipped by Unity's serializer, so they never come from saved
    /// data and start at their C# defaults.
    /// </summary>
    [NonSerialized]
    public Vector3 MoveDir;
    [NonSerialized]
    public Vector3 RotDir;

    [NonSerialized]
    public Vector3 DeltaMove;
    [NonSerialized]
    public Vector3 CurPos;

    [NonSerialized]
    public Quaternion CurRotate;
    [NonSerialized]
    public Quaternion DeltaRot;
    [NonSerialized]
    public Quaternion TargetRotate;
    [NonSerialized]
    public Vector3 VelocityMove;
    [NonSerialized]
    public Vector3 RelativeMoveDir;
    [NonSerialized]
    public int Action;
    [NonSerialized]
    public int[] EnvironmentState;
    [NonSerialized]
    public int[] GroundState;
    [NonSerialized]
    public int[] StateMove;
    [NonSerialized]
    public int[] TypeMove;
    [NonSerialized]
    public int LinearMove;
    [NonSerialized]
    public int[] AirState;
    [NonSerialized]
    public int[] FallState;

    /// <summary>
    /// Each array gets one slot per counted enum value, and its length is fixed here; Clear assumes
    /// all six arrays already exist.
    /// </summary>
    public InputThirdCharacter()
    {
		EnvironmentState = new int[CountEnums.CountEnvironmentStates];
        GroundState      = new int[CountEnums.CountCharacterGroundStates];
        StateMove        = new int[CountEnums.CountCharacterMoveStates];
        TypeMove         = new int[CountEnums.CountCharacterMoveTypes];
        AirState         = new int[CountEnums.CountCharacerAirState];
        FallState        = new int[CountEnums.CountCharacterFallStates];
    }

    /// <summary>
    /// Writes zero into every slot but keeps the same array instances, so clearing allocates
    /// nothing and lengths are unchanged.
    /// </summary>
    public void Clear()
    {
        for (int index = 0; index < EnvironmentState.Length; index++)
        {
            EnvironmentState[index] = 0;
        }
        for (int index = 0; index < GroundState.Length; index++)
        {
            GroundState[index] = 0;
        }
        for (int index = 0; index < StateMove.Length; index++)
        {
            StateMove[index] = 0;
        }
        for (int index = 0; index < TypeMove.Length; index++)
        {
            TypeMove[index] = 0;
        }
        for (int index = 0; index < AirState.Length; index++)
        {
            AirState[index] = 0;
        }
        for (int index = 0; index < FallState.Length; index++)
        {
            FallState[index] = 0;
        }
    }

    public void Update(Animator anim, Rigidbody rb, Transform tf)
    {
        // A frame time at or below 1e-05 counts as no time passing, for example a paused frame
        // with TimeDeltaTime 0. The animator's deltas are then replaced with zero movement and the
        // zero rotation.
        if (TimeManager.TimeDeltaTime > 1e-05f)
        {
            DeltaMove = anim.deltaPosition;
            DeltaRot  = anim.deltaRotation;
        }
        else
        {
            DeltaMove = TransEx.V3Zero;
            DeltaRot = TransEx.RotZero;
        }
        CurPos            = tf.position;
        // The serialized MatchTarget value only lasts until the first Update, which overwrites it
        // from the animator.
        MatchTarget       = anim.isMatchingTarget;
    }
}
