/*
 * Lets a character find the nearest seatable vehicle, walk to its entrance, board it as a
 * passenger, and play motorcycle mount and dismount animations. The Mode property drives the whole
 * flow. Detect makes Update scan an overlap sphere at intervals. SeatProcess subscribes
 * navigation, fall and death handlers and watches the distance to the target. Seat marks finished
 * boarding, and None disables the component. The chosen target (targetVeh) becomes the current
 * vehicle (curVeh) only when AddPassenger succeeds, and events report each step. The motorcycle
 * animations run as coroutines held in motoVisCor, so cancellation and death handlers can stop
 * them.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class VisualGetInCar : MonoBehaviour
{
    /// <summary>
    /// Size of the shared overlap buffer. OverlapSphereNonAlloc reports at most this many
    /// colliders, so in a crowded spot a nearer vehicle can go unreported.
    /// </summary>
    private const int countClds = 20;
    /// <summary>
    /// Layer indices are resolved from their names once, in the static constructor, on first use.
    /// </summary>
    private class GameLayers
    {
        public const string s_GunsCamera = "GunsCamera";
        public readonly static int i_GunsCamera;
        public const string s_Camera = "Camera";
        public readonly static int i_Camera;
        static GameLayers()
        {
            i_GunsCamera = LayerMask.NameToLayer(s_GunsCamera);
            i_Camera = LayerMask.NameToLayer(s_Camera);
        }
    }

    /// <summary>
    /// BrakeSeat fires from OnBrakeSeat whenever boarding is cancelled. EndSeat fires only after
    /// AddPassenger succeeds, following InVehicle and VechicleAddPass.
    /// </summary>
    public event Action BrakeSeat;
    public event Action EndSeat;
    public event Action<VehicleInfo> InVehicle;
    public event Action<VehicleInfo> OutVehicle;
    /// <summary>
    /// BeforeInVehicle fires just before the AddPassenger attempt, whether or not it then succeeds.
    /// SetVehicle fires from SetTarget, including with null.
    /// </summary>
    public event Action<VehicleInfo> BeforeInVehicle;
    public event Action<VehicleInfo> SetVehicle;
    /// <summary>
    /// Lets other code raise OutVehicle; a null vehicle raises nothing.
    /// </summary>
    public void InvokeOutVehicle(VehicleInfo veh)
    {
        if (veh != null && OutVehicle != null)
        {
            OutVehicle(veh);
        }
    }

    // Начальные значения для SerializedField-ов ниже

    /// <summary>
    /// Радиус отмены захвата
    /// </summary>
    [Range(-1, float.MaxValue)]
    public float SquareDistanceToBrake = 100;

    /// <summary>
    /// Radius of the detection sphere around the character's position.
    /// </summary>
    [Range(1, float.MaxValue)]
    public float DetectRadius = 2;
    /// <summary>
    /// Delay before the first distance check after seating starts, and the interval between later
    /// checks in Seat and SeatProcess.
    /// </summary>
    private const float defaultTimeSeat = 1;
    private const float defaultRadius = 2;

    /// <summary>
    /// Интервал между проверками
    /// </summary>
    [Range(0, 2)]
    public float TimeBetweenDetect = 0.5f;
    /// <summary>
    /// While set, the break-off distance in Update is five times larger, and OnBrakeSeat asks an
    /// NPC controller to exit the car. EndSeatInVehicle and OnBrakeSeat clear it.
    /// </summary>
    [HideInInspector]
    public bool crashReturnInVeh;

    /// <summary>
    /// Backing field; assign through Mode so the seat handlers are subscribed and unsubscribed in
    /// pairs.
    /// </summary>
    GetVehicleMode mode;
    /// <summary>
    /// Entrance transform written by TryGetEntrance and used as the navigation target by
    /// ActiveSeatVehicle.
    /// </summary>
    Transform seatTarget;
    CharacterInfo characterInfo;
    /// <summary>
    /// Countdown shared by the Detect scan interval and the seat distance check.
    /// </summary>
    float detectTime;
    /// <summary>
    /// Passenger type stored by the seat calls and consumed by EndSeatInVehicle, which resets it to
    /// NoMatter after every attempt.
    /// </summary>
    TypeOfPassengers typePass;

    public GetVehicleMode Mode
    {
        get
        {
            return mode;
        }
        set
        {
            // Reassigning the same mode is a no-op, which keeps handlers from being subscribed
            // twice.
            if (mode == value) return;

            // The old mode is torn down before the new one is set up. For example, SeatProcess to
            // Seat runs DeactiveSeatVehicle, which disables the component, and Seat has no setup
            // branch, so the component stays disabled.
            var oldMode = mode;
            switch (oldMode)
            {
                case GetVehicleMode.SeatProcess:
                    DeactiveSeatVehicle();
                    break;
            }

            mode = value;
            switch (value)
            {
                case GetVehicleMode.SeatProcess:
                    ActiveSeatVehicle();
                    break;
                case GetVehicleMode.Detect:
                    // Re-enables Update; a zero countdown makes it scan on the very next frame.
                    enabled = true;
                    detectTime = 0;
                    break;
                case GetVehicleMode.None:
                    enabled = false;
                    // The vehicle icon is hidden only while not seated. Only targetVeh is cleared
                    // here; curVeh is kept.
                    if (!CharInVeh) Kostyl_IconActive(false);
                    targetVeh = null;
                    break;
            }
        }
    }

    public void BeginDetectVehicle()
    {
        // Detection is never started while the character is seated.
        if (CharInVeh) return;
        Mode = GetVehicleMode.Detect;
    }

    public void DisableDetect()
    {
        Mode = GetVehicleMode.None;
    }

    static bool isInitHack = false;
    /// <summary>
    /// Static buffer shared by all instances; DetectingVehicle reads only the first `hits` entries.
    /// </summary>
    private static Collider[] cldrs = null;
    static int vehLayer1;
    static int vehLayer2;
    static int detectVehMask;

    void InitHack()
    {
        cldrs = new Collider[countClds];
        vehLayer1 = GameLayers.i_GunsCamera;
        vehLayer2 = GameLayers.i_Camera;
        // One bit per layer; for example, layers 8 and 9 would give a mask of 768.
        detectVehMask = (1 << vehLayer1) | (1 << vehLayer2);
    }

    /// <summary>
    /// Picks the nearest VehicleInfo that is not seat-blocked among colliders on the two layers,
    /// measured from the vehicle transform rather than the collider. When nothing qualifies, null
    /// goes to SetTarget, which still raises SetVehicle.
    /// </summary>
    void DetectingVehicle()
    {
        VehicleInfo veh, near = null;
        var point = characterInfo.TF.position;
        Vector3 vehPos;
        var hits = Physics.OverlapSphereNonAlloc(point, DetectRadius, cldrs, detectVehMask, QueryTriggerInteraction.Ignore);
        if (hits > 0)
        {
            var distance = float.MaxValue;
            float length;
            for (int i = hits - 1; i >= 0; i--)
            {
                // The VehicleInfo must sit on the collider's own GameObject; colliders without one
                // are skipped.
                veh = cldrs[i].GetComponent<VehicleInfo>();
                if (veh == null || veh.DetailsVehicle.BlockSeat) continue;

                vehPos = veh.TF.position;
                // Squared distance avoids a square root. For example, offsets of (3, 0, 4) give
                // 25, and the strict less-than keeps the first of two equal candidates met in this
                // reverse loop.
                length = (point.x - vehPos.x) * (point.x - vehPos.x) + (point.y - vehPos.y) * (point.y - vehPos.y) + (point.z - vehPos.z) * (point.z - vehPos.z);
                if (length < distance)
                {
                    distance = length;
                    near = veh;
                }
            }
        }

        SetTarget(near);
    }

    public VehicleInfo GetTargetVehicle()
    {
        return targetVeh;
    }

    bool isTargetVeh = false;
    VehicleInfo targetVeh = null;
    /// <summary>
    /// Passing null always clears the target and raises SetVehicle(null), even when it was already
    /// null, so a Detect scan that finds nothing re-raises it every interval. Passing the current
    /// non-null target again raises nothing.
    /// </summary>
    void SetTarget(VehicleInfo newVeh)
    {
        var current = isTargetVeh;
        if (newVeh == null && current)
        {
            current = false;
        }

        if (isTargetVeh != current
            || newVeh != targetVeh || newVeh == null
           )
        {
            isTargetVeh = current;
            targetVeh = newVeh;
            if (targetVeh != null)
            {
                var navMesh = targetVeh.GetComponent<UnityEngine.AI.NavMeshObstacle>();
                // The targeted vehicle's obstacle carves while moving; EndSeatInVehicle sets
                // carveOnlyStationary back to true.
                if (navMesh != null) navMesh.carveOnlyStationary = false;
            }

            if (SetVehicle != null)
            {
                SetVehicle(targetVeh);
            }
        }
    }

    #region crunch
    /// <summary>
    /// The vehicle the character is seated in. It is set on a successful AddPassenger or by
    /// SetCurrentVehicle, and cleared by GetOutOfVehicle.
    /// </summary>
    VehicleInfo curVeh = null;
    public void SetCurrentVehicle(VehicleInfo veh)
    {
        curVeh = veh;
    }

    /// <summary>Проверка без использования IsInVeh</summary>
    public VehicleInfo GetCurrentVehicle() => curVeh;

    /// <summary>
    /// Blocks SeatInVehicle, ForceSeatInVehicle and BeginDetectVehicle while true.
    /// </summary>
    bool CharInVeh = false;
    public bool CharInVehicle
    {
        get { return CharInVeh; }
        set { CharInVeh = value; }
    }

    /// <summary>
    /// Starts walking to an entrance and returns true only when the mode ends as SeatProcess. A
    /// null veh uses the current detection target. It fails when already seated, with no target,
    /// when the target is blocked, when already in Seat mode, or when no entrance is found.
    /// </summary>
    public bool SeatInVehicle(VehicleInfo veh = null, TypeOfPassengers _type = TypeOfPassengers.NoMatter)
    {
        typePass = _type;
        if (CharInVeh) return false;
        // A seat process for another vehicle is left first, so its navigation and handlers go.
        if (mode == GetVehicleMode.SeatProcess && veh != null && veh != targetVeh)
            Mode = GetVehicleMode.Detect;
        if (veh != null) SetTarget(veh);

        if (targetVeh == null) return false;
        if (targetVeh.DetailsVehicle.BlockSeat) return false;

        // игнорирую, если бот уже занят, если(!) место для посадки определено
        if (mode == GetVehicleMode.Seat || targetVeh == null) return false;

        // The entrance must be resolved before entering SeatProcess, because ActiveSeatVehicle
        // hands seatTarget to the AI.
        if (!targetVeh.DetailsVehicle.TryGetEntrance(characterInfo.TF, out seatTarget)) return false;

        Mode = GetVehicleMode.SeatProcess;

        return mode == GetVehicleMode.SeatProcess;
    }

    /// <summary>
    /// Cancels only an active walk-in or seated mode. OnBrakeSeat switches to None and raises
    /// BrakeSeat.
    /// </summary>
    public void StopSeatInVehicle()
    {
        if (mode == GetVehicleMode.Seat || mode == GetVehicleMode.SeatProcess) OnBrakeSeat();
    }

    /// <summary>
    /// Skips walking and seats at once with force. A null target makes EndSeatInVehicle return
    /// false.
    /// </summary>
    public bool ForceSeatInVehicle(VehicleInfo veh = null, TypeOfPassengers _type = TypeOfPassengers.NoMatter)
    {
        typePass = _type;
        if (CharInVeh) return false;
        if (veh != null) SetTarget(veh);
        if (targetVeh != null && targetVeh.DetailsVehicle.BlockSeat) return false;

        return EndSeatInVehicle(true);
    }

    /// <summary>
    /// Performs the actual boarding. It restores obstacle carving, completes any combat transition,
    /// clears a fall state, and then asks the vehicle to add the passenger. On success it records
    /// curVeh, switches to Seat and raises InVehicle, VechicleAddPass and EndSeat in that order.
    /// </summary>
    bool EndSeatInVehicle(bool force = false)
    {
        // skip idle state
        if (targetVeh == null)
        {
            typePass = TypeOfPassengers.NoMatter;
            return false;
        }

        crashReturnInVeh = false;
        var navMesh = targetVeh.GetComponent<UnityEngine.AI.NavMeshObstacle>();
        if (navMesh != null) navMesh.carveOnlyStationary = true; // SW-319
        // Any pending combat transition is finished before boarding.
        characterInfo.CombatControl.Transition.Complete();

        // fix fall state
        if (characterInfo.MoveControl.IsFallState) characterInfo.MoveControl.SetFallState(CharacterFallState.None);

        // The target is captured before the BeforeInVehicle handlers run, and written back after a
        // successful add.
        var veh = targetVeh;

        if (targetVeh != null)
        {
            if (BeforeInVehicle != null)
            {
                BeforeInVehicle(veh);
            }

            if (targetVeh.DetailsVehicle.AddPassenger(characterInfo.GO, typePass, force))
            {
                targetVeh = veh;
                curVeh = targetVeh;
                CharInVeh = true;
                // CharInVeh is set first; when coming from SeatProcess, this switch unsubscribes
                // the seat handlers.
                Mode = GetVehicleMode.Seat;
                // Snaps the character to the vehicle's origin.
                characterInfo.TF.position = targetVeh.TF.position;
                if (InVehicle != null)
                {
                    InVehicle(curVeh);
                }
                if (curVeh.VechicleAddPass != null)
                {
                    curVeh.VechicleAddPass(this);
                }
                if (EndSeat != null)
                {
                    EndSeat();
                }
                typePass = TypeOfPassengers.NoMatter;
                return true;
            }
        }
        typePass = TypeOfPassengers.NoMatter;
        return false;
    }

    public event Action GeneralOutVehicle;
    /// <summary>
    /// When ExitPass accepts, the character is unparented, VechicleRemovePass and OutVehicle fire,
    /// and the current and target vehicles are cleared. If ExitPass refuses while still flagged as
    /// seated, only the flag, target and parent are reset, without those events. GeneralOutVehicle
    /// fires on every call, even when nothing changed.
    /// </summary>
    public void GetOutOfVehicle(MotoVisualRemove mvr = MotoVisualRemove.Standart, bool force = false)
    {
        if (curVeh != null && curVeh.DetailsVehicle.ExitPass(characterInfo.GO, mvr, force))
        {
            // Keeps the world position while detaching from the vehicle.
            characterInfo.TF.SetParent(null, true);
            // Kept so OutVehicle still receives the vehicle after curVeh is cleared.
            var veh = curVeh;
            if (curVeh.VechicleRemovePass != null)
            {
                curVeh.VechicleRemovePass(this);
            }
            curVeh = null;
            CharInVeh = false;
            SetTarget(null);

            if (OutVehicle != null)
            {
                OutVehicle(veh);
            }
        }
        else
        {
            if (CharInVeh)
            {
                CharInVeh = false;
                SetTarget(null);
                characterInfo.TF.SetParent(null, true);
            }
        }

        if (GeneralOutVehicle != null)
        {
            GeneralOutVehicle();
        }
    }


    // Motorcycle
    /// <summary>
    /// Адаптированный под мотоциклы метод, который исполняет анимацию посадки на транспорт
    /// </summary>
    public void VisualSeatOnMoto(VehicleInfo veh, int seatN, bool force = false)
    {
        // The handle is stored so SetDefaultForRemoveMoto and the death handlers can stop the
        // coroutine.
        motoVisCor = StartCoroutine(ie_VisualSeatOnMoto(veh, seatN, force));
    }

    public void VisualRemoveOnMoto(Vector3 pos, VehicleInfo veh, MotoVisualRemove mvr = MotoVisualRemove.Force)
    {
        motoVisCor = StartCoroutine(ie_VisualRemoveOnMoto(pos, veh, mvr));
    }

    public Coroutine motoVisCor;
    /// <summary>
    /// Waits a frame, makes the collider a trigger, disables the agent and rotation input, and
    /// loads the motorcycle clip overrides. With force it snaps straight into the sit pose.
    /// Otherwise it turns toward the bike, waits for a fallen bike to be aligned, optionally plays
    /// a passenger drop, and runs the mount clip while moving the character onto the seat. It ends
    /// with AddPassengerAfterAnimation.
    /// </summary>
    IEnumerator ie_VisualSeatOnMoto(VehicleInfo veh, int seatN, bool force)
    {
        yield return null;

        characterInfo.CLD.isTrigger = true;
        characterInfo.AI.Agent.enabled = false;

        characterInfo.MoveControl.Input.DisableRotation = true;
        if (gameObject == Player.Info.GO && !force) UIGamePanel.I.CarUI(false);
        Kostyl_IconActive(false);

        // Data
        GroundVehicle gVeh = veh.GetComponent<GroundVehicle>();
        MotoDetails det = gVeh.Details as MotoDetails;

        // Play anim
        characterInfo.AW.AddOverrideAnim(MotoAnimationClips.I.AnimationArrays[det.MotoSubType - 1].AnimationClips);
        // AnimationArrays is indexed by MotoSubType minus one, so subtype 1 uses element 0.
        characterInfo.AW.OverrideAnim();
        characterInfo.RB.isKinematic = true;
        // 0 for the front seat (seatN 0), 1 for any other seat; this indexes Moto_Sit and
        // Moto_Sitting.
        int seatType = seatN == 0 ? 0 : 1;
        // Command 0 selects the mount clip; the dismount path uses 1.
        int command = 0;
        if (force)
        {
            // Anim
            characterInfo.Anim.CrossFadeInFixedTime(AnimHashes.Moto_Sit[seatType], 0, CommonCharacterInfo.DownLayer);
            var cull = characterInfo.Anim.cullingMode;
            // AlwaysAnimate lets Update(0) evaluate the sit pose even off screen, so the hips bone
            // can be read. The previous culling mode is restored afterwards.
            characterInfo.Anim.cullingMode = AnimatorCullingMode.AlwaysAnimate;

            characterInfo.Anim.Update(0);

            // Transition
            characterInfo.TF.localRotation = TransEx.RotZero;
            // Moves the root opposite the hips offset so the hips land on the seat origin. For
            // example, hips at (0, 0.9, 0.1) put the root at (0, -0.9, -0.1).
            characterInfo.TF.localPosition = characterInfo.Anim.GetBoneTransform(HumanBodyBones.Hips).localPosition * -1;

            characterInfo.Anim.cullingMode = cull;

            yield return null;
            characterInfo.CLD.isTrigger = true;
            characterInfo.AI.Agent.enabled = false;
            characterInfo.MoveControl.Input.DisableRotation = true;
            Kostyl_IconActive(true);
            yield break;
        }

        Vector3 pos = seatN == 0 ? det.SeatF.position : det.SeatR.position;
        Vector3 tmp = TransEx.V3Zero;
        tmp.x += veh.TF.InverseTransformPoint(pos).x;
        pos = pos - characterInfo.Anim.GetBoneTransform(HumanBodyBones.Hips).localPosition + veh.TF.position - veh.TF.TransformPoint(tmp);

        float timer = 0;
        Vector3 oldPos = characterInfo.TF.position;
        Quaternion oldRot = characterInfo.TF.rotation;
        Vector3 trRot = veh.TF.rotation.eulerAngles;

        // Rotate in tracks' side
        int side = veh.TF.InverseTransformPoint(characterInfo.TF.position).x <= 0 ? 0 : 1;
        float animRot_Speed = 5;
        float clipLength = 0;

        // Side is 0 when the character is on the bike's local left or exactly centred, and 1 on
        // the right. Yaw is turned +90 on the left and -90 on the right, so the character faces
        // the bike.
        Vector3 vRot = veh.TF.rotation.eulerAngles;
        vRot.y += side == 0 ? 90 : -90;
        Quaternion rot2 = Quaternion.Euler(vRot);

        // The timer is clamped at 0.2 s, and the lerp factor timer * 5 reaches 1 exactly then; for
        // example, at 0.1 s the rotation is halfway.
        do
        {
            timer += TimeManager.TimeDeltaTime;

            if (timer > 0.2f) timer = 0.2f;

            characterInfo.TF.rotation = Quaternion.Lerp(oldRot, rot2, timer * animRot_Speed);
            yield return null;
        } while (timer < 0.2f);
        // End: Rotate in tracks' side

        // Align Moto
        if (gVeh.linkToController.GetFall())
        {
            if (gameObject != Player.Info.GO) timer = 0;
            // A fallen bike is realigned, and mounting waits until GetFall reports false.
            gVeh.linkToController.AlignMoto();
            do
            {
                yield return null;
            } while (gVeh.linkToController.GetFall());
        }
        // End: Align Moto

        Quaternion rot = Quaternion.Euler(
                trRot.x,
                trRot.y,
                gVeh.linkToController.GetChassis().transform.rotation.eulerAngles.z);

        // The body turns toward the chassis's full rotation.
        rot = gVeh.linkToController.GetChassis().transform.rotation;
        oldRot = characterInfo.TF.rotation;

        // Bike position at the start of mounting; moving more than 0.1 m from it aborts the mount.
        Vector3 posMT = veh.TF.position;

        // Drop passengers from back pillion
        if (veh.DetailsVehicle.IsAnyInQueue())
        {
            // Passengers in the queue are dropped. The frame wait lets clip info report the drop
            // clip, passengers are kicked once after 0.8 s, and the loop waits out the whole clip.
            characterInfo.Anim.CrossFadeInFixedTime(AnimHashes.Moto_Drop, 0f);
            yield return null;
            clipLength = characterInfo.Anim.GetCurrentAnimatorClipInfo(0)[0].clip.length;

            timer = 0;
            bool dropFlag = false;
            do
            {
                timer += TimeManager.TimeDeltaTime;
                if (timer > 0.8f && !dropFlag)
                {
                    dropFlag = true;
                    gVeh.Details.KickAllPassengers(false, false);
                }
                yield return null;
            } while (timer < clipLength);
        }
        // End: Drop passengers

        bool loop = true;
        // Moto_Sitting is indexed by side, seat type and command.
        characterInfo.Anim.CrossFadeInFixedTime(AnimHashes.Moto_Sitting[side, seatType, command], 0, CommonCharacterInfo.DownLayer);

        yield return null;
        // Get clip duration
        float speed = characterInfo.Anim.GetCurrentAnimatorStateInfo(CommonCharacterInfo.DownLayer).speed;
        // A zero speed is treated as 1 and a negative one is made positive, then the clip length
        // is divided by it. For example, a 2 s clip at speed -2 lasts 1 s.
        if (speed == 0) speed = 1f;
        if (speed < 0) speed = -speed;
        float timerMT = 0;
        AnimatorClipInfo[] aci = characterInfo.Anim.GetCurrentAnimatorClipInfo(0);
        if (aci.Length > 0) clipLength = aci[0].clip.length / speed;
        else clipLength = 1f;

        // Phase one ends when timerMT * timerC passes 1, that is after clipLength / 1.5 seconds.
        // For example, a 3 s clip switches after 2 s.
        float timerC = 1.5f / clipLength;
        float timerMT2 = 0;
        float remainTime = 0;
        bool manualMatching = false;
        Transform boneHipsTF = characterInfo.Anim.GetBoneTransform(HumanBodyBones.Hips);
        do
        {
            // Move backwards and place a bot onto bike model
            timerMT += TimeManager.TimeDeltaTime;
            // Once phase one ends, the character is parented to the seat with zero local rotation,
            // and its local position is lerped to the negative hips offset. With timerC = 5 /
            // remainTime that lerp completes in a fifth of the remaining time; for example, a 3 s
            // clip switched at 2 s leaves 0.9 s, so 0.18 s.
            if (!manualMatching && (timerMT) * timerC > 1)
            {
                manualMatching = true;
                characterInfo.TF.parent = seatN == 0 ? det.SeatF : det.SeatR;
                characterInfo.TF.localRotation = TransEx.RotZero;
                oldPos = characterInfo.TF.localPosition;
                pos = boneHipsTF.localPosition * -1;

                remainTime = clipLength - timerMT - 0.1f;
                timerC = 1f / remainTime * 5;
            }

            if (!manualMatching)
            {
                characterInfo.TF.rotation = Quaternion.Lerp(oldRot, rot, (timerMT) * timerC);
                // The target is recomputed every frame from the seat, the vehicle and the current
                // hips position, because the animation moves the hips; Update(0) refreshes the
                // bones afterwards.
                pos = (seatN == 0 ? det.SeatF.position : det.SeatR.position) + veh.TF.position - boneHipsTF.position;
                characterInfo.TF.position = Vector3.Lerp(oldPos, pos, (timerMT) * timerC);
                characterInfo.Anim.Update(0);
            }
            else
            {
                timerMT2 += TimeManager.TimeDeltaTime;
                characterInfo.TF.localPosition = Vector3.Lerp(oldPos, pos, (timerMT2) * timerC);
            }

            yield return null;

            // Fallen Moto
            if (Vector3.Distance(posMT, veh.TF.position) > 0.1f || characterInfo.MoveControl.IsFallState)
            {
                // The bike moved or the character fell: matching is interrupted, seating is
                // cancelled through OnBrakeSeat, and the character is forced out with a fall.
                loop = false;
                characterInfo.Anim.InterruptMatchTarget(false);
                Mode = GetVehicleMode.Seat;
                OnBrakeSeat();
                GetOutOfVehicle(MotoVisualRemove.Fall, true);
                yield break;
            }
            // End: Fallen Moto

            if (timerMT >= clipLength - 0.1f) { loop = false; break; }
        } while (loop);

        // Reached 0.1 s before the clip ends; then the hips are snapped onto the seat and the
        // vehicle completes the passenger registration.
        Mode = GetVehicleMode.Seat;

        // Transition
        characterInfo.Anim.Update(0);
        characterInfo.TF.localPosition = characterInfo.Anim.GetBoneTransform(HumanBodyBones.Hips).localPosition * -1;
        characterInfo.MoveControl.Input.DisableRotation = false;

        veh.DetailsVehicle.AddPassengerAfterAnimation(characterInfo);
        if (gameObject == Player.Info.GO) UIGamePanel.I.CarUI(true);
        Kostyl_IconActive(true);
    }

    /// <summary>
    /// Unity's overloaded == makes destroyed objects count as null here.
    /// </summary>
    bool CheckNull(CharacterInfo charInfo, VehicleInfo veh)
    {
        return charInfo == null || charInfo.gameObject == null
            || veh == null || veh.gameObject == null;
    }

    /// <summary>
    /// Restores collider, agent, rotation and physics for a character that still exists when the
    /// vehicle vanished mid-animation.
    /// </summary>
    void SetDefaultIfNull(CharacterInfo charInfo)
    {
        if (charInfo != null && charInfo.gameObject != null)
        {
            charInfo.MoveControl.Input.DisableRotation = false;
            charInfo.CLD.isTrigger = false;
            charInfo.AI.Agent.enabled = true;
            charInfo.RB.isKinematic = false;

            Kostyl_IconActive(true); // UIPanel
        }
    }

    /// <summary>
    /// Restores the character's normal physics and navigation, cancels target matching, and stops
    /// the running motorcycle coroutine.
    /// </summary>
    public void SetDefaultForRemoveMoto()
    {
        characterInfo.CLD.isTrigger = false;
        characterInfo.AI.Agent.enabled = true;
        characterInfo.MoveControl.Input.DisableRotation = false;
        characterInfo.RB.isKinematic = false;
        if (characterInfo.Anim.isMatchingTarget)
            characterInfo.Anim.InterruptMatchTarget(false);

        if (motoVisCor != null)
        {
            StopCoroutine(motoVisCor);
            motoVisCor = null;
        }
    }

    /// <summary>
    /// pos is the exit point. Standart plays the dismount clip (command 1) and matches the root to
    /// pos while facing the bike. Fall puts the character into FallBack, and any other mode
    /// teleports out at once through VehicleForceOut.
    /// </summary>
    IEnumerator ie_VisualRemoveOnMoto(Vector3 pos, VehicleInfo veh, MotoVisualRemove mvr)
    {
        if (CheckNull(characterInfo, veh))
        {
            yield break;
        }

        bool leftSide = veh.TF.InverseTransformPoint(pos).x <= 0;

        // Transform data
        Vector3 vehPos = veh.TF.position;

        Quaternion rot = TransEx.RotZero;

        int seatType = 0;
        int command = 1;
        int side = veh.TF.InverseTransformPoint(pos).x <= 0 ? 0 : 1;
        switch (mvr)
        {
            case MotoVisualRemove.Standart:
                characterInfo.Anim.CrossFadeInFixedTime(AnimHashes.Moto_Sitting[side, seatType, command], 0, CommonCharacterInfo.DownLayer);
                // Yaw only, from the exit point toward the vehicle.
                rot = Quaternion.Euler(0, Quaternion.LookRotation(vehPos - pos).eulerAngles.y, 0);
                break;
            case MotoVisualRemove.Fall:
                characterInfo.MoveControl.SetFallState(CharacterFallState.FallBack);
                break;
            default:
                VehicleForceOut(pos, TransEx.RotZero);
                characterInfo.CLD.isTrigger = false;
                characterInfo.AI.Agent.enabled = true;
                yield break;
        }

        characterInfo.MoveControl.Input.DisableRotation = true;

        yield return null; // планирует выполнение на следующий кадр

        // Objects can be destroyed during the yielded frame, so both are checked again.
        if (CheckNull(characterInfo, veh))
        {
            SetDefaultIfNull(characterInfo);
            yield break;
        }

        // Update has no branch for StandUpProcess, so it does nothing while the dismount runs.
        Mode = GetVehicleMode.StandUpProcess;

        Kostyl_IconActive(false);

        if (characterInfo != null && characterInfo.Anim != null)
        {
            try
            {
                // Moves the root to pos and rot with full weights between 30% and 80% of the
                // current state's normalized time. A thrown exception is reported to analytics
                // instead of ending the coroutine.
                characterInfo.Anim.MatchTarget(pos, rot,
               AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 1f), 0.3f, 0.8f); // SW-482
            }
            catch
            {
                UserAnalytics.PushMessageSent("Exception: MatchTarget");
            }
        }

        // Get clip duration
        float speed = characterInfo.Anim.GetCurrentAnimatorStateInfo(CommonCharacterInfo.DownLayer).speed;
        // Same speed normalization as in mounting, so the wait matches real playback time.
        if (speed == 0) speed = 1f;
        if (speed < 0) speed = -speed;

        var clipsInfo = characterInfo.Anim.GetCurrentAnimatorClipInfo(0);
        float clipLength = (clipsInfo.Length > 0 ? clipsInfo[0].clip.length : 1) / speed;

        if (mvr == MotoVisualRemove.Standart)
        {
            // Counts the clip down frame by frame with a null check each frame. If the bike moves
            // more than 0.1 m, a new Fall dismount is started and this one ends.
            float timer = clipLength;

            do
            {
                timer -= TimeManager.TimeDeltaTime;

                // chk null every frame
                if (CheckNull(characterInfo, veh))
                {
                    SetDefaultIfNull(characterInfo);
                    yield break;
                }

                // ready to jumping
                if ((vehPos - veh.TF.position).magnitude > 0.1f)
                {
                    characterInfo.Anim.InterruptMatchTarget(false);
                    VisualRemoveOnMoto(pos, veh, MotoVisualRemove.Fall);
                    yield break;
                }

                yield return null;
            } while (timer > 0f);
        }
        else
        {
            // The Fall path simply waits out the clip.
            yield return new WaitForSeconds(clipLength);
        }

        if (CheckNull(characterInfo, veh))
        {
            SetDefaultIfNull(characterInfo);
            yield break;
        }

        if (mvr == MotoVisualRemove.Standart)
        {
            // end anim
            characterInfo.RB.isKinematic = false;
            // Standart finishes by resuming detection, making the collider solid, enabling the
            // agent and removing tilt while keeping yaw.
            Mode = GetVehicleMode.Detect;
            characterInfo.MoveControl.Input.DisableRotation = false;
            characterInfo.TF.rotation = Quaternion.Euler(0,
                characterInfo.TF.rotation.eulerAngles.y, 0); // SW-91
            Kostyl_IconActive(true);

            characterInfo.CLD.isTrigger = false;
            characterInfo.AI.Agent.enabled = true;

            yield break;
        }
        else
        {
            // After a fall, the character waits a random 1 to 2 s before its defaults are
            // restored.
            yield return new WaitForSeconds(Random.Range(1f, 2f));
            SetDefaultIfNull(characterInfo);
            if (characterInfo != null && characterInfo.gameObject != null)
            {
                characterInfo.TF.rotation = Quaternion.Euler(0,
                    characterInfo.TF.rotation.eulerAngles.y, 0); // SW-91
            }
        }
    }

    /// <summary>
    /// Only the player's object touches the vehicle icon; for NPCs this does nothing.
    /// </summary>
    void Kostyl_IconActive(bool state)
    {
        if (gameObject == Player.Info.GO)
        {
            PlayerController.I.VehicleControl.VehicleIconSetActive(state);
        }
    }

    /// <summary>
    /// Teleports the character, cancels target matching, restores rotation, collider, physics and
    /// agent, and resumes detection.
    /// </summary>
    public void VehicleForceOut(Vector3 pos, Quaternion rot)
    {
        characterInfo.TF.position = pos;
        characterInfo.TF.rotation = rot;
        if (characterInfo.Anim.isMatchingTarget)
            characterInfo.Anim.InterruptMatchTarget(false);
        characterInfo.MoveControl.Input.DisableRotation = false;
        characterInfo.CLD.isTrigger = false;
        characterInfo.RB.isKinematic = false;
        characterInfo.AI.Agent.enabled = true;
        Mode = GetVehicleMode.Detect;
        characterInfo.MoveControl.OnEndAnimation(5);
    }

    // +Motorcycle
    void OnDeathAny(GameObject sender)
    {
        // Subscribed during SeatProcess to both the character's and the target vehicle's death. It
        // stops the mount coroutine, switches off local IK and cancels seating.
        if (motoVisCor != null)
            StopCoroutine(motoVisCor);

        if (characterInfo.Anim.isMatchingTarget)
            characterInfo.Anim.InterruptMatchTarget(false);

        characterInfo.IK.Local.ActiveAll(false);
        characterInfo.MoveControl.Input.DisableRotation = false;

        OnBrakeSeat();
    }
    // -Motorcycle


    void OnBrakeSeat()
    {
        // Switching to None first unsubscribes the seat handlers and disables the component before
        // the BrakeSeat listeners run.
        Mode = GetVehicleMode.None;
        if (crashReturnInVeh) // on transport crash
        {
            crashReturnInVeh = false;
            var AI_control = gameObject.GetComponent<NPC_HumanAI_Controller>();
            if (AI_control != null) AI_control.NPC_ExitFromCar();
        }
        if (BrakeSeat != null)
        {
            BrakeSeat();
        }
    }

    void OnEndSeat()
    {
        // Runs when the AI reaches the entrance. A successful seat has already switched to Seat,
        // so None then clears only targetVeh and keeps curVeh and the icon. A failed seat leaves
        // SeatProcess here.
        EndSeatInVehicle();
        Mode = GetVehicleMode.None;
    }

    void OnDestroy()
    {
        // Stops coroutines so none keeps touching components after destruction.
        StopAllCoroutines();
    }

    void ActiveSeatVehicle()
    {
        // Requires a non-null targetVeh, which SeatInVehicle guarantees. Every subscription here
        // is undone by DeactiveSeatVehicle when Mode leaves SeatProcess.
        enabled = true;

        // включить навигацию к транспорту
        characterInfo.AI.SetTarget(seatTarget);

        // Баг: иногда не играет анимацию посадки т.к. при [CrossFadeInFixedTime] идет проверка состояния перехода аниматора
        // т.е. делаем задержку:
        // Анимационный переходы следующие: [Idle, StandUp, etc...] -> [undefined, Seat]
        detectTime = defaultTimeSeat;

        characterInfo.AI.WasReachedTarget += OnEndSeat;
        characterInfo.AI.WasStopped += OnBrakeSeat;
        characterInfo.AI.WasDeactive += OnBrakeSeat;
        characterInfo.MoveControl.WasFall += OnBrakeSeat;
        characterInfo.LifeControl.OnDeath += OnDeathAny;
        targetVeh.LifeControlVehicle.OnDeath += OnDeathAny;
    }

    void DeactiveSeatVehicle()
    {
        // The vehicle's death handler is removed only if the target still exists, and the AI is
        // stopped only while it is active.
        enabled = false;
        characterInfo.AI.WasReachedTarget -= OnEndSeat;
        characterInfo.AI.WasStopped -= OnBrakeSeat;
        characterInfo.AI.WasDeactive -= OnBrakeSeat;
        characterInfo.MoveControl.WasFall -= OnBrakeSeat;
        characterInfo.LifeControl.OnDeath -= OnDeathAny;
        if (targetVeh != null) targetVeh.LifeControlVehicle.OnDeath -= OnDeathAny;

        if (characterInfo.AI.isActiveAndEnabled)
            characterInfo.AI.Stop();
    }

    /// <summary>
    /// Subscribed for the character's whole life. A seated motorcycle driver whose KillTheDriver
    /// succeeds gets all passengers kicked; otherwise the character falls off. Any motorcycle case
    /// returns without cancelling seating, while a car or no vehicle cancels and forces the
    /// character out.
    /// </summary>
    void EventsAfterDeath(GameObject sender)
    {
        if (motoVisCor != null)
            StopCoroutine(motoVisCor);

        if (characterInfo.Anim.isMatchingTarget)
            characterInfo.Anim.InterruptMatchTarget(false);

        characterInfo.IK.Local.ActiveAll(false);
        characterInfo.MoveControl.Input.DisableRotation = false;

        if (curVeh != null)
        {
            switch (curVeh.VehicleType)
            {
                case CategoryVehicle.CAR:
                    break;
                case CategoryVehicle.MOTORCYCLE:
                    if (CharInVeh)
                    {
                        if (curVeh.DetailsVehicle.KillTheDriver(gameObject))
                        {
                            curVeh.GetComponent<VehicleDetails>().KickAllPassengers(false, false);
                        }
                        else
                        {
                            GetOutOfVehicle(MotoVisualRemove.Fall, false);
                        }
                    }
                    return;
            }
        }

        OnBrakeSeat();
        GetOutOfVehicle(MotoVisualRemove.Force, true);
    }

    #endregion crunch

    void Awake()
    {
        // CharacterInfo must be on the same GameObject. On get-up, detection restarts and a scan
        // runs immediately, and a fall cancels detection.
        characterInfo = GetComponent<CharacterInfo>();
        characterInfo.LifeControl.OnDeath += EventsAfterDeath;

        // отменить навигацию к транспорту при упадке
        characterInfo.MoveControl.WasFall += DisableDetect;

        // играет анимация выхода из состояния YAffected 
        characterInfo.MoveControl.WasGetUp += BeginDetectVehicle;

        // определить транспорт в зоне видимости
        characterInfo.MoveControl.WasGetUp += DetectingVehicle;

        if (!isInitHack)
        {
            InitHack();
        }

        // Stays disabled until a mode switch enables it.
        enabled = false;
    }

    private void Update()
    {
        // Detect scans every TimeBetweenDetect seconds. Seat and SeatProcess cancel when the
        // target is lost, and every defaultTimeSeat seconds compare the squared distance with
        // SquareDistanceToBrake. For example, 100 breaks beyond 10 m, or beyond about 22.4 m (500)
        // while crashReturnInVeh is set. A non-positive limit turns the distance check off.
        switch (mode)
        {
            case GetVehicleMode.Detect:
                if (detectTime <= 0)
                {
                    detectTime = TimeBetweenDetect;
                    DetectingVehicle();
                }
                else
                {
                    detectTime -= TimeManager.TimeDeltaTime;
                }
                break;

            case GetVehicleMode.Seat:
            case GetVehicleMode.SeatProcess:
                if (targetVeh == null)
                {
                    OnBrakeSeat();
                    return;
                }
                if (detectTime <= 0)
                {
                    detectTime = defaultTimeSeat;

                    var point = characterInfo.TF.position;
                    Vector3 vehPos = targetVeh.TF.position;
                    float length = (point.x - vehPos.x) * (point.x - vehPos.x)
                        + (point.y - vehPos.y) * (point.y - vehPos.y)
                        + (point.z - vehPos.z) * (point.z - vehPos.z);

                    if (SquareDistanceToBrake > 0
                        &&
                          (!crashReturnInVeh && length > SquareDistanceToBrake
                        || crashReturnInVeh && length > SquareDistanceToBrake * 5)
                        || targetVeh == null
                       )
                    {
                        OnBrakeSeat();
                    }
                }
                else
                {
                    detectTime -= TimeManager.TimeDeltaTime;
                }
                break;

            // None switches Update off until a mode enables the component again.
            case GetVehicleMode.None: enabled = false; break;
        }
    }
}
