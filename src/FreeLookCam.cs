/*
 * Drives a follow camera built as a three-level rig: the root copies the target's position in
 * every LateUpdate and carries the yaw, the first child is a pivot that carries the tilt, and the
 * camera below it sits at a local offset that a shake can jitter. The current CameraState decides
 * where LateUpdate takes the yaw from: touch pad drag, the car's heading, a fixed direction, or
 * nowhere. The Position* methods reset the rig's offsets for a character, car or crane view and
 * set the wall clip protection to match. Awake has to run first, because it finds the pivot, the
 * camera and the camera's original offset.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;


public class FreeLookCam : MonoBehaviour, ICameraManageable
{
    /// <summary>
    /// Set in Awake, so it refers to the instance that woke last.
    /// </summary>
    public static FreeLookCam I;

    public Vector3 pivotPos = new Vector3(0f, 1.5f, 0f);
    public Vector3 camPos = new Vector3(0f, 0f, -6f);
    public Vector3 pivotRot = new Vector3(15f, 0f, 0f);
    public Vector3 pivotRotToCar = new Vector3(0f, 2f, 0f);

    public bool UseRotation = true;
    public bool Smooth = true;
    public bool UseX = false;

    public CameraState PrevState = CameraState.HANDLE;
    public CameraState CurrentState = CameraState.HANDLE;

    [HideInInspector] public Transform thisTrans;

    [HideInInspector] public Vector3 LookAtDirection;

    [SerializeField]
    private TouchPad TPad;
    private Transform pivotTrans;

    [HideInInspector] public Transform camTrans;
    /// <summary>
    /// new_ThisEulers is the yaw the root is steered toward and new_PivotEulers is the pivot's
    /// tilt; currentCamPos is the camera's rest offset, and any shake is added on top of it.
    /// </summary>
    private Vector3 new_PivotEulers, new_ThisEulers, currentCamPos, camOriginalPos;
    private Quaternion old_qua;

    [HideInInspector]
    public Camera cam;

    /// <summary>
    /// m_TurnSmoothing is multiplied by the frame time to give the lerp fraction for each frame;
    /// m_TiltMin is used negated as the lower tilt bound.
    /// </summary>
    [SerializeField] private float m_TurnSmoothing = 0.1f;
    [SerializeField] private float m_TiltMax = 60f;
    [SerializeField] private float m_TiltMin = -15f;
    [SerializeField, Range(0, 180)]
    private float m_TurnSpeed = 45f;

    public float TurnSpeed { get { return m_TurnSpeed; } set { m_TurnSpeed = value; } }
    public bool Smoothly { get { return Smooth; } set { Smooth = value; } }

    public Camera Get { get { return cam; } }

    void Awake()
    {
        I = this;

        pivotQua = Quaternion.Euler(pivotRot);

        thisTrans = transform;
        // The rig expects the pivot to be the first child of this object and a Camera somewhere
        // below it; inactive cameras are found too.
        pivotTrans = thisTrans.GetChild(0);
        new_ThisEulers = thisTrans.localEulerAngles;

        cam = GetComponentInChildren<Camera>(true);
        camTrans = cam.transform;
        camOriginalPos = camTrans.localPosition;
        currentCamPos = camOriginalPos;

        SetMode(CurrentState);
    }

    void OnEnable()
    {
        // The pivot's angles are read before its rotation is reset to the pivotRot tilt; pivotQua
        // is already set, because Unity calls Awake before OnEnable.
        new_PivotEulers = pivotTrans.localEulerAngles;
        pivotTrans.localRotation = pivotQua;
    }

    public void SetMode(CameraState newState)
    {
        if(CurrentState == newState)
        {
            return;
        }

        // Of the states being left, only FixedDirection does anything here: it reactivates the
        // touch pad.
        switch (CurrentState)
        {
            case CameraState.HANDLE:
                break;
            case CameraState.AUTO_CAR:
                break;
            case CameraState.FixedDirection:
                TPad.Active(true);
                break;
            case CameraState.FixedDirection_HANDLE:
                break;
        }

        // The state being entered selects the touch area, and the Active call after this switch
        // decides for every state whether the pad is on: on in all states but FixedDirection.
        switch (newState)
        {
            case CameraState.HANDLE:
                TPad.ChangeTouchArea(0);
                PositionCameraToChar();
                break;
            case CameraState.FixedDirection_HANDLE:
                TPad.ChangeTouchArea(1);
                break;
            case CameraState.AUTO_CAR:
                TPad.ChangeTouchArea(1);
                break;
            case CameraState.FixedDirection:
                TPad.Active(false);
                break;
        }
        TPad.Active(newState != CameraState.FixedDirection);

        // PrevState records the state being left before CurrentState changes.
        PrevState = CurrentState;
        CurrentState = newState;
    }

    public void PositionCameraToCar(Vector3 size)
    {
        pivotTrans.localPosition = new Vector3(0f, size.y - 0.5f, 0);

        // The camera moves back by half the car's length: for size.z of 4 it sits 5.2 + 2 = 7.2
        // units behind the pivot, and the wall clip minimum becomes 1.3 + 2 = 3.3.
        currentCamPos = new Vector3(0f, 0f, -5.2f - size.z * 0.5f);
        camTrans.localPosition = currentCamPos;

        // The tilt is set to the negated minimum, 15 degrees with the default m_TiltMin, which is
        // the lowest tilt the clamp in LateUpdate allows.
        new_PivotEulers.x = -m_TiltMin;
        pivotTrans.localEulerAngles = new_PivotEulers;
        pivotTrans.localPosition = pivotRotToCar;

        camTrans.localRotation = Quaternion.identity;

        OnChangeForProtect(size.z * 0.5f);
    }

    [ContextMenu("LookAtForwardTarget")]
    public void LookAtForwardTarget()
    {
        // Only the yaw of the target's forward direction is kept, so the camera turns level with
        // the target.
        Quaternion look = Quaternion.LookRotation(GetTarget().forward);
        new_ThisEulers = look.eulerAngles;
        new_ThisEulers.x = 0f;
        new_ThisEulers.z = 0f;
        m_TargetRot = Quaternion.Euler(new_ThisEulers);
        // While time is stopped the root turns at once; otherwise LateUpdate turns it toward the
        // yaw in new_ThisEulers in the states that steer by it.
        if (TimeManager.TimeScaleTime <= 0f)
        {
            thisTrans.rotation = m_TargetRot;
        }
    }

    public void PositionCameraToCrane(Transform tf, Transform target)
    {
        // The crane view puts the pivot 30 units out on X and Z at the crane's height and the
        // camera 56 units back, with wall clip protection switched off.
        pivotTrans.localPosition = new Vector3(30f, tf.position.y, 30f);
                
        currentCamPos = new Vector3(0f, 0f, -56f);
        camTrans.localPosition = currentCamPos;
        // The pivot is reset before the camera is aimed, so the aim is not turned away after.
        pivotTrans.localRotation = pivotQua;
        camTrans.LookAt(target);

        OnChangeForProtect(0f, false);
    }

    private void OnChangeForProtect(float dist = 0f, bool enable = true)
    {
        // Nothing changes unless a protect component is assigned; enabled is written only when it
        // differs, and the distances are set only when enabling.
        if (protect != null)
        {
            if (protect.enabled != enable)
            {
                protect.enabled = enable;
            }
            if (enable)
            {
                protect.ChangeOriginalDist(true);
                protect.closestDistance = 1.3f + dist;
            }
        }
    }

    public void PositionCameraToChar()
    {
        // Copying the root's current yaw lets HANDLE mode carry on from where the camera faces
        // instead of jumping.
        camTrans.localRotation = Quaternion.identity;
        new_ThisEulers.y = thisTrans.eulerAngles.y;

        camTrans.localPosition = camOriginalPos;
        pivotTrans.localPosition = pivotPos;
        currentCamPos = camOriginalPos;

        pivotTrans.localRotation = pivotQua;

        OnChangeForProtect();
    }

    private Transform overrideTarget;

    public void SetTarget(Transform targ)
    {
        // A null argument stores the object the player controls at this moment, and does not
        // follow it if the player later controls another object.
        overrideTarget = targ == null ? Player.CurrentObjectPlayerControl : targ;
    }

    [SerializeField]
    private ProtectCameraFromWallClip protect;

    public Transform GetTarget()
    {
        // An override that is unset, or that refers to a destroyed object Unity compares as null,
        // falls back to the object the player controls right now.
        return overrideTarget == null ? Player.CurrentObjectPlayerControl : overrideTarget;
    }

    public void LookAt(Transform tt)
    {
        if (tt == null)
            return;

        // new_ThisEulers keeps only the yaw toward tt, while m_TargetRot keeps the full look,
        // pitch included.
        Quaternion look = Quaternion.LookRotation(tt.position - camTrans.transform.position);
        new_ThisEulers = look.eulerAngles;
        new_ThisEulers.x = 0f;
        new_ThisEulers.z = 0f;
        m_TargetRot = look;
    }

    Quaternion m_TargetRot, m_PivotTargetRot;
    
    void LateUpdate()
    {
        float dt = TimeManager.TimeDeltaTime;

        Transform targ = GetTarget();

        #region CAMERA ROT

        // The position is copied without smoothing, so the rig tracks the target exactly and only
        // the rotation lags.
        thisTrans.position = targ.position;

        var touchPoint = TPad.PublicMotionPoint;
        old_qua = thisTrans.rotation;
        float speedLerp, tmpY;
        // The lerp fraction is frame time times m_TurnSmoothing, and above 1 the states below snap
        // straight to the goal. With a frame time of 0.02 and smoothing of 0.1, each frame covers
        // 0.002 of the remaining turn.
        speedLerp = dt * m_TurnSmoothing;
        switch (CurrentState)
        {
            case CameraState.AUTO:
                Quaternion targetRotation = targ.rotation;
                thisTrans.rotation = Smooth ? (speedLerp > 1f ? targetRotation : Quaternion.Lerp(old_qua, targetRotation, speedLerp)) : targetRotation;
                new_ThisEulers = targetRotation.eulerAngles;
                break;

            case CameraState.HANDLE:
                // The Y-angle the camera needs to be at...
                new_ThisEulers.y += touchPoint.x * m_TurnSpeed;
                if (new_ThisEulers.y > 360f)
                    new_ThisEulers.y -= 360f;
                else if (new_ThisEulers.y < 0f)
                    new_ThisEulers.y += 360f;

                thisTrans.rotation = Smooth ? (speedLerp > 1f ? Quaternion.Euler(new_ThisEulers) : Quaternion.Lerp(old_qua, Quaternion.Euler(new_ThisEulers), speedLerp)) : Quaternion.Euler(new_ThisEulers);
                break;
            case CameraState.AUTO_CAR:
                // The Y-angle the camera needs to be at...
                if (TPad.Dragging)
                {
                    new_ThisEulers.y += touchPoint.x * m_TurnSpeed;
                    if (new_ThisEulers.y > 360f)
                        new_ThisEulers.y -= 360f;
                    else if (new_ThisEulers.y < 0f)
                        new_ThisEulers.y += 360f;
                }
                else
                {
                    // Without a drag the yaw follows the car and flips by 180 degrees when its
                    // local forward speed drops below -3.333, so the view faces the way the car
                    // reverses. The target needs a Rigidbody, and its velocity is measured in the
                    // player object's frame.
                    Rigidbody RB = targ.GetComponent<Rigidbody>();
                    tmpY = targ.eulerAngles.y;

                    Vector3 vel = Player.CurrentObjectPlayerControl.InverseTransformDirection(RB.velocity);
                    new_ThisEulers.y = vel.z < -3.333f ? tmpY + 180f : tmpY;
                   
                }
                thisTrans.rotation = Smooth ? (speedLerp > 1f ? Quaternion.Euler(new_ThisEulers) : Quaternion.Lerp(old_qua, Quaternion.Euler(new_ThisEulers), speedLerp)) : Quaternion.Euler(new_ThisEulers);
                break;

            // LOCK leaves the root's rotation untouched.
            case CameraState.LOCK:
                break;

            case CameraState.FixedDirection:
                // A direction shorter than 0.1, that is with a squared length below 0.01, is
                // ignored and the last rotation stays.
                if (LookAtDirection.sqrMagnitude > 0.01f)
                    thisTrans.rotation = Smooth ? (speedLerp > 1f ? Quaternion.LookRotation(LookAtDirection) : Quaternion.Lerp(old_qua, Quaternion.LookRotation(LookAtDirection), speedLerp)) : Quaternion.LookRotation(LookAtDirection);
                break;
            case CameraState.FixedDirection_HANDLE:
                if (TPad.Dragging)
                {
                    new_ThisEulers.y += touchPoint.x * m_TurnSpeed;
                    if (new_ThisEulers.y > 360f)
                        new_ThisEulers.y -= 360f;
                    else if (new_ThisEulers.y < 0f)
                        new_ThisEulers.y += 360f;

                    thisTrans.rotation = Smooth ? (speedLerp > 1f ? Quaternion.Euler(new_ThisEulers) : Quaternion.Lerp(old_qua, Quaternion.Euler(new_ThisEulers), speedLerp)) : Quaternion.Euler(new_ThisEulers);
                }
                else
                {
                    // With no usable direction the current forward is stored, so later frames keep
                    // that heading.
                    if (LookAtDirection.x * LookAtDirection.x + LookAtDirection.y * LookAtDirection.y + LookAtDirection.z * LookAtDirection.z < 0.01f)
                        LookAtDirection = thisTrans.forward;

                    Quaternion qua = Quaternion.LookRotation(LookAtDirection);
                    new_ThisEulers = qua.eulerAngles;
                    thisTrans.rotation = Smooth ? (speedLerp > 1f ? qua : Quaternion.Lerp(old_qua, qua, speedLerp)) : qua;
                }
                break;

            default:
                break;
        }

        // A vertical drag tilts the pivot between -m_TiltMin and m_TiltMax, 15 to 60 degrees by
        // default, and only while time runs.
        if (UseX && TimeManager.TimeScaleTime > 0.01f)
        {
            new_PivotEulers.x = Mathf.Clamp(new_PivotEulers.x - touchPoint.y * m_TurnSpeed, -m_TiltMin, m_TiltMax);
            pivotTrans.localEulerAngles = new_PivotEulers;
        }

        #endregion
        #region SHAKE

        // The shake timer counts down only while time runs, so a paused shake holds its last
        // offset; once the shake ends, the camera is put back at its rest offset every frame.
        if (shakeDuration > 0f)
        {
            if (TimeManager.TimeScaleTime > 0.01f)
            {
                shakeDuration -= dt;
                camTrans.localPosition = currentCamPos + shakeAmount * Random.onUnitSphere;
            }
        }
        else
        {
            camTrans.localPosition = currentCamPos;
        }

        #endregion
    }

    private void SetRot(Quaternion _rot)
    {
        // Both the stored goal and the actual rotation are written, so the change shows at once.
        m_TargetRot = _rot;
        thisTrans.rotation = _rot;
    }

    public void LookAtCopyFromTarget(Transform targ)
    {
        if (targ == null)
            return;

        // Only the target's yaw is copied; pitch and roll are zeroed so the camera stays level.
        Vector3 eul = targ.eulerAngles;
        eul.x = eul.z = 0f;

        new_ThisEulers = eul;
        SetRot(Quaternion.Euler(eul));
    }

    public void TurnOn()
    {
        enabled = true;
        cam.enabled = true;
    }
    public void TurnOff()
    {
        enabled = false;
        cam.enabled = false;
    }

    #region SHAKE zone

    private float shakeDuration = 0f;
    private float shakeAmount = 0.2f;
    public void ShakeIt(float time, float amount = 0.2f)
    {
        // A new call replaces a running shake rather than adding to it.
        shakeAmount = amount;
        shakeDuration = time;
    }
    #endregion

    /// <summary>
    /// Built from pivotRot in Awake and used whenever the pivot tilt is reset.
    /// </summary>
    private Quaternion pivotQua;
}
