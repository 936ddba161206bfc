/*
 * Drives a third-person character body, turning per-frame movement requests into rigidbody motion,
 * rotation, capsule size and Animator cross-fades. Callers raise flags and set vectors on Input,
 * directly or through IsCrouch and SetFallState, then call PrepareToMove. That call refreshes
 * Input, runs a nested state machine and computes the rotation. Move then turns DeltaMove into a
 * velocity and applies the rotation, and FixedUpdate integrates that velocity with MovePosition.
 * The states share one StatesThirdCharacter and one InputThirdCharacter, while Update raises
 * events when the fall state changes and handles getting up on a timer.
 */
using System;
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
    /// <summary>
    /// The single state record passed by reference into every state object built in StatesInit. A
    /// change made by one state is therefore seen by the others and by the properties below.
    /// </summary>
    StatesThirdCharacter info = new StatesThirdCharacter();

    /// <summary>
    /// In each request array on Input, the states take the lowest raised index. PrepareToMove calls
    /// Input.Clear only after the states have read them.
    /// </summary>
    public InputThirdCharacter Input = new InputThirdCharacter();

    /// <summary>
    /// Lerp factor per second in Inner_PrepareToMove. At 15 with a 0.02 s frame, the rotation
    /// closes 30% of the remaining angle that frame.
    /// </summary>
    [SerializeField]
    float m_turnSpeed = 15;

    public event Action WasFall;

    private const float k_Half = 0.5f;

	private const float o_1 = 0.1f;

    CharacterInfo character;

    bool b_Jump;
    bool b_Crouch;

    /// <summary>
    /// True in every fall state including GetUp; it turns false only after a None request has been
    /// processed by the state machine.
    /// </summary>
    public bool IsFallState
    {
        get { return info.FallState != CharacterFallState.None; }
    }

    public CharacterMoveType MoveType
    {
        get { return info.TypeMove; }
    }

    public CharacterGroundState StateGround
    {
        get { return info.GroundState; }
    }

    public bool IsJump
    {
        get
        {
            return b_Jump;
        }
        set
        {
            b_Jump = value;
        }
    }

    bool m_IsGrounded = true;
    bool m_Crouching;

    public bool IsCrouch
    {
        get
        {
            return b_Crouch;
        }
        set
        {
            // Ignored while not grounded or when the value is unchanged, so repeated sets never
            // resize the capsule again.
            if(m_IsGrounded && b_Crouch != value)
            {
                b_Crouch = value;
                // Switches between the full and half capsule sizes cached by SetColliderSize. For
                // height 2 and center (0, 1, 0), crouching gives height 1 and center (0, 0.5, 0).
                character.CLD.height = value ? m_HalfCapsuleHeight : capsule_Height;
                character.CLD.center = value ? m_HalfCapsuleCenter : capsule_Center;
                // Only raises a move-state request. MoveState picks it up during the next
                // PrepareToMove and cross-fades then.
                if(value)
                {
                    Input.StateMove[(int)CharacterMoveState.Crouch] = 1;
                }
                else
                {
                    Input.StateMove[(int)CharacterMoveState.Stand] = 1;
                }
                if (character.Anim.HasParameterEx(AnimHashes.b_Crouch))
                {
                    character.Anim.SetBool(AnimHashes.b_Crouch, value);
                }
            }
        }
    }

    float m_HalfCapsuleHeight;
    float capsule_Height;
    Vector3 m_HalfCapsuleCenter;
    Vector3 capsule_Center;

    public void SetFallState(CharacterFallState _fallstate)
    {
        // A request equal to the current fall state is dropped. Otherwise the flag waits until
        // GroundState and FallState read it in PrepareToMove.
        if (info.FallState != _fallstate)
        {
            Input.FallState[(int)_fallstate] = 1;
        }
    }

    /// <summary>
    /// Gates the checks in Update: they run only on frames where Tick returns true, and
    /// SetTimerToMax re-arms the timer afterwards.
    /// </summary>
    MasterTimer mt = new MasterTimer(1, 1, 1);

    public bool CheckSpeed = true;

	void CheckSpeedUnit()
	{
        Vector3 vel = character.RB.velocity;
        // Uses the squared speed to avoid a square root. The limit of 30 equals a speed of about
        // 5.48 units per second in any direction, falling included.
        float vel2 = vel.x * vel.x + vel.y * vel.y + vel.z * vel.z;
        if(vel2 > 30)
        {
            character.MoveControl.SetFallState(CharacterFallState.FallBack);
        }
	}

    // helpers for gizmos to see required values

    private Vector3 exten = new Vector3(0.2f, 0.5f, 0.5f);

    /// <summary>
    /// Draws only while the last stand-up check in Update found the space blocked. The cube is
    /// drawn at exten * 2 because CheckBox takes half extents.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (CantStandUp)
        {
            if (checkBoxTarget == null)
            {
                // GetBoneTransform gives null on a non-humanoid rig, and the transform itself is
                // used in that case.
                checkBoxTarget = character.Anim.GetBoneTransform(HumanBodyBones.Hips);
            }
            Gizmos.DrawWireCube((checkBoxTarget == null ? character.TF : checkBoxTarget).position, exten * 2);
        }
    }

    private void AAA(Animator animator, int hash, int layer = 0)
    {
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(layer);
        AnimatorStateInfo nextState = animator.GetNextAnimatorStateInfo(layer);
    }

    private void AAA(Animator animator, int[] hash, int layer = 0)
    {
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(layer);
        AnimatorStateInfo nextState = animator.GetNextAnimatorStateInfo(layer);
    }

    private bool CheckAnimationState(AnimatorStateInfo state, AnimatorStateInfo nextState, int[] hashes, int layer = 0)
    {
        int cur = state.shortNameHash;
        int next = nextState.shortNameHash;
        bool isOK = false;
        for (int i = 0; i < hashes.Length; i++)
        {
            if (cur != hashes[i] || (next != 0 && next != hashes[i]) )
            {
                isOK = true;
                break;
            }
        }
        return isOK;
    }

	private void Update()
	{
        if(mt.Tick())
        {
            if(CheckSpeed)
            {
                CheckSpeedUnit();
            }
            if (info.FallState == CharacterFallState.FallBack && Input.AutoGetUp)
            {
                if (checkBoxTarget == null)
                {
                    checkBoxTarget = character.Anim.GetBoneTransform(HumanBodyBones.Hips);
                }
                Vector3 pos = (checkBoxTarget == null ? character.TF : checkBoxTarget).position;

                // adding 1 unit to height
                pos.y ++;

                // The probe sits one unit above the hips, or above the transform when there is no
                // hips bone. It uses half extents (0.2, 0.5, 0.5), a 0.4 by 1 by 1 box rotated
                // with the character, and tests only layers 29 and 30 with triggers ignored. Any
                // hit means there is no room to stand.
                CantStandUp = Physics.CheckBox(pos, exten, character.TF.rotation, (1 << 29) | (1 << 30), QueryTriggerInteraction.Ignore);

                if (!CantStandUp)
                {
                    SetFallState(CharacterFallState.GetUp);
                }
                else
                {
                    // While blocked, the character takes 10 damage per timer tick. Only the player
                    // target, if still alive after that damage, is made to get up anyway, so other
                    // characters stay down until the space clears.
                    character.LifeControl.SetDamage(10, true, character.GO);
                    if(character == PlayerController.I.PlayerTarget && character.LifeControl.isLived)
                    {
                        SetFallState(CharacterFallState.GetUp);
                    }
                }
            }

            mt.SetTimerToMax();
        }

        // Runs every frame, outside the timer, and reacts once to each change of FallState made by
        // the state machine.
        if (prevFall != info.FallState)
        {
            prevFall = info.FallState;
            // Rotation is frozen on any change of fall state and is released only when the state
            // returns to None. Fall states other than the ones listed below only freeze rotation.
            Input.DisableRotation = true;
            switch (info.FallState)
            {
                case CharacterFallState.GetUp:
                    if(BeginGetUp != null)
                    {
                        BeginGetUp();
                    }
                    break;
                case CharacterFallState.None:
                    Input.DisableRotation = false;
                    if(WasGetUp != null)
                    {
                        WasGetUp();
                    }
                    break;
                case CharacterFallState.Fall:
                case CharacterFallState.FallBack:
                    if(WasFall != null)
                    {
                        WasFall();
                    }
                    break;
            }
        }
    }

    public event Action BeginGetUp;

    public event Action WasGetUp;

    private void OnExitAnimation(int id)
    {
        CharacterEventAnimator code = (CharacterEventAnimator)id;
        switch (code)
        {
            case CharacterEventAnimator.MoveExit:
                break;
        }
    }

    private void OnStartAnimation(int id)
    {
        CharacterEventAnimator code = (CharacterEventAnimator)id;
        switch(code)
        {
            case CharacterEventAnimator.CrouchStart:
                break;
        }
    }

    /// <summary>
    /// Subscribed to character.AW's AnimEnd in AnimInit; the id is cast to CharacterEventAnimator.
    /// </summary>
    public void OnEndAnimation(int id)
    {
        CharacterEventAnimator code = (CharacterEventAnimator)id;
        switch(code)
        {
            case CharacterEventAnimator.FallState:
                // Only the player target is sent to GetUp here. Other characters in FallBack are
                // handled by the timed check in Update.
                if (Input.AutoGetUp)
                {
                    if (character == PlayerController.I.PlayerTarget)
                    {
                        SetFallState(CharacterFallState.GetUp);
                    }
                }
                break;
            case CharacterEventAnimator.GetUp:
                // The end of the get-up clip requests None, which GroundState turns into a switch
                // back to Move.
                EndGetUp();
                break;
            case CharacterEventAnimator.VehicleGetOut:
                // Restarting the current main state re-runs its Start, which re-enters its
                // sub-state and re-applies that sub-state's cross-fade.
                if (curMainState != null)
                {
                    curMainState.Start();
                }
                break;
        }
    }

    /// <summary>
    /// Resets to standing, walking, grounded and getting up automatically. StateMove and LinearMove
    /// are written straight into the shared state without a cross-fade, and GroundState overwrites
    /// LinearMove from Input.LinearMove on its next update.
    /// </summary>
    public void SetDefault()
    {
        Input.MoveDir.x = Input.MoveDir.y = Input.MoveDir.z = 0;
        // Must come before IsCrouch, because the setter ignores changes while not grounded, and a
        // crouched capsule could then not be restored.
        m_IsGrounded = true;
        IsCrouch = false;

        Input.AutoGetUp = true;
        Input.DisableRotation = false;
        EndGetUp();
        info.LinearMove = TypeLinearMove.Walk;
        info.StateMove = CharacterMoveState.Stand;
    }

    IState[] states;

    IState curMainState;

    CharacterGroundState prevGroundState;

    EnvironmentCharacterState prevEnvState;

    int dirtyAction = 0;

    CharacterFallState prevFall;

    /// <summary>
    /// Applies this frame's delta. The horizontal part is added to CurPos, and DeltaMove divided by
    /// the frame time becomes VelocityMove for FixedUpdate. For example, a DeltaMove.z of 0.05 over
    /// 0.02 s gives 2.5 units per second.
    /// </summary>
    public void Move()
    {
        Input.CurPos.x += Input.DeltaMove.x;
        Input.CurPos.z += Input.DeltaMove.z;

        float dTime = TimeManager.TimeDeltaTime;
        // A frame time of 1e-5 s or less, zero included, gives zero velocity instead of dividing
        // by a near-zero time.
        if (dTime > 1e-5f)
        {
            Input.VelocityMove.x = Input.DeltaMove.x / dTime;
            Input.VelocityMove.y = Input.DeltaMove.y / dTime;
            Input.VelocityMove.z = Input.DeltaMove.z / dTime;
        }
        else
        {
            Input.VelocityMove = TransEx.V3Zero;
        }
        // Writes the CurRotate computed in Inner_PrepareToMove.
        character.TF.rotation = Input.CurRotate;
    }

    /// <summary>
    /// Written by the timed stand-up check in Update and read by OnDrawGizmos.
    /// </summary>
    bool CantStandUp;

    Vector3 _pos;

    /// <summary>
    /// The hips bone, looked up on first use by Update or OnDrawGizmos and then reused.
    /// </summary>
    Transform checkBoxTarget;

    public bool TUTOR_ZED;

    /// <summary>
    /// Each physics step it integrates VelocityMove from the rigidbody's current position, so the
    /// body follows the velocity in step with physics. The result overwrites Input.CurPos.
    /// </summary>
    private void FixedUpdate()
    {
        // Movement is skipped while TUTOR_ZED is set and the body is kinematic, and while seated
        // in a vehicle.
        if(TUTOR_ZED && character.RB.isKinematic)
        {
            return;
        }
        if (character.GetCarControl != null)
        {
            if(character.GetCarControl.Mode == GetVehicleMode.Seat)
            {
                return;
            }
        }
        float dTime = TimeManager.TimeFixedDeltaTime;
        Input.CurPos = character.RB.position;
        Input.CurPos.x += Input.VelocityMove.x * dTime;
        Input.CurPos.y += Input.VelocityMove.y * dTime;
        Input.CurPos.z += Input.VelocityMove.z * dTime;
        character.RB.MovePosition(Input.CurPos);
    }

    /// <summary>
    /// Order matters: Input.Update must refresh input from the Animator, Rigidbody and transform
    /// before the states read it, and Input.Clear must come only after they have.
    /// </summary>
    public void PrepareToMove()
    {
        Input.Update(
            character.Anim,
            character.RB,
            character.TF);

        Inner_PrepareToMove();

        Input.Clear();
    }

    void EndGetUp()
    {
        Input.FallState[(int)CharacterFallState.None] = 1;
    }

    /// <summary>
    /// Normalizing the local direction makes MoveState's blend values depend on direction only; the
    /// speed comes from the Speed table.
    /// </summary>
    void Inner_PrepareToMove()
    {
        // transform MoveDir into local space
        Input.RelativeMoveDir = character.TF.InverseTransformDirection(Input.MoveDir).normalized;


        // states machine
        UpdateStates();

        // calculate rotation
        if (Input.RotDir.x * Input.RotDir.x + Input.RotDir.z * Input.RotDir.z > 1e-5f && !Input.DisableRotation)
        {
            // Turning runs only when the horizontal RotDir has a squared length above 1e-5 and
            // rotation is not disabled. The vertical part is dropped so LookRotation keeps the
            // character upright.
            Input.RotDir.y = 0;
			// Without UseRotDir, TargetRotate keeps whatever was set on Input, and RotDir only
			// decides whether turning happens.
			if (Input.UseRotDir)
			{
				Input.TargetRotate = Quaternion.LookRotation(Input.RotDir, TransEx.V3Up);
			}
            Input.CurRotate = Input.SmoothRot ?
                            Quaternion.Lerp(character.TF.rotation, Input.TargetRotate, TimeManager.TimeDeltaTime * m_turnSpeed) :
                            Input.TargetRotate;
        }
        else
        {
            // prevent bad rotation
            Input.TargetRotate = Input.CurRotate = character.TF.rotation;
        }
		// With MatchTarget, DeltaRot is composed on top of the rotation computed above.
		if (Input.MatchTarget)
		{
            Input.CurRotate *= Input.DeltaRot;
        }
    }

    /// <summary>
    /// EnvironmentState is set to Ground on every call, so the main state is swapped only when
    /// prevEnvState differs from Ground. Otherwise only the current main state's Update runs.
    /// </summary>
    void UpdateStates()
    {
        info.EnvironmentState = EnvironmentCharacterState.Ground;
        info.AirState = CharacerAirState.None;

        bool changeEnv = prevEnvState != info.EnvironmentState;

        if (changeEnv)
        {
            curMainState.Exit();
            curMainState = states[(int)info.EnvironmentState];
            curMainState.Start();
        }
        curMainState.Update();
    }

    /// <summary>
    /// Caches the full and half capsule sizes from the collider as set at init; IsCrouch switches
    /// between the two.
    /// </summary>
    void SetColliderSize()
    {
        capsule_Height = character.CLD.height;
        m_HalfCapsuleHeight = capsule_Height * k_Half;
        m_HalfCapsuleCenter = character.CLD.center * k_Half;
        capsule_Center = character.CLD.center;
    }

    /// <summary>
    /// Called from Start. The order matters because PhysicInit and AnimInit use the CharacterInfo
    /// fetched first, and StatesInit needs character.Anim for the state objects.
    /// </summary>
    void Init()
    {
        character = GetComponent<CharacterInfo>();

        PhysicInit();

        AnimInit();

        StatesInit();
    }

    void PhysicInit()
    {
        // All rotation axes are frozen so collisions cannot spin the body. Rotation changes only
        // through the transform in Move.
        character.RB.constraints =
            RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationZ;
        SetColliderSize();
    }

    void AnimInit()
    {
        // With root motion off, the Animator does not move the body; position changes come through
        // Input and MovePosition.
        character.Anim.applyRootMotion = false;
        if (character.AW != null)
        {
            character.AW.AnimEnd += OnEndAnimation;
            character.AW.AnimStart += OnStartAnimation;
            character.AW.AnimExit += OnExitAnimation;
        }
    }

    /// <summary>
    /// Only the Ground entry is created. Starting it right away enters the sub-state for the
    /// current GroundState value.
    /// </summary>
    void StatesInit()
    {
        states = new IState[CountEnums.CountEnvironmentStates];
        states[(int)EnvironmentCharacterState.Ground] = new GroundState(info, Input, character.Anim);
        curMainState = states[(int)EnvironmentCharacterState.Ground];
        curMainState.Start();
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// One instance per character, shared by reference with every state object. TypeMove starts as
    /// Linear.
    /// </summary>
    [Serializable]
    class StatesThirdCharacter
    {
        public EnvironmentCharacterState EnvironmentState;
        public CharacterGroundState GroundState;
        public CharacterMoveState StateMove;
        public CharacterMoveType TypeMove = CharacterMoveType.Linear;
        public TypeLinearMove LinearMove;
        public CharacerAirState AirState;
        public CharacterFallState FallState;
    }

    class ThirdPersonState
    {
        protected StatesThirdCharacter Info;

        protected InputThirdCharacter Input;

        protected Animator Anim;

        public ThirdPersonState(StatesThirdCharacter info, InputThirdCharacter input, Animator anim)
        {
            Info = info;
            Input = input;
            Anim = anim;
        }

        public bool Finish
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Moving sub-state: it cross-fades to the state for the current stance and move type, and each
    /// update feeds the Z and X blend values.
    /// </summary>
    class MoveState : ThirdPersonState, IState
    {
        public MoveState(StatesThirdCharacter info, InputThirdCharacter input, Animator anim) : base(info, input, anim)
        {
        }

        private void ChangeState()
        {
            // Cross-fades over 0.25 s to the state named StateMove + TypeMove.
            Anim.CrossFadeInFixedTime(AnimHashes.MoveStates[(int)Info.StateMove, (int)Info.TypeMove], 0.25f, CommonCharacterInfo.DownLayer);
        }

        public void Exit()
        {
            // Damps X and Z toward 0 with DampAnim as the damping time; this single call moves
            // them only part of the way.
            Anim.SetFloat(AnimHashes.Z, 0, Input.DampAnim, TimeManager.TimeDeltaTime);
            Anim.SetFloat(AnimHashes.X, 0, Input.DampAnim, TimeManager.TimeDeltaTime);
        }

        public void Start()
        {
            ChangeState();
        }

        void CheckInput()
        {
            CharacterMoveState moveState = Info.StateMove;
            CharacterMoveType typeState = Info.TypeMove;
            // If several requests are raised at once, the lowest index wins.
            for (int i = 0; i < Input.StateMove.Length; i++)
            {
                if (Input.StateMove[i] > 0)
                {
                    moveState = (CharacterMoveState)i;
                    break;
                }
            }

            for (int i = 0; i < Input.TypeMove.Length; i++)
            {
                if (Input.TypeMove[i] > 0)
                {
                    typeState = (CharacterMoveType)i;
                    break;
                }
            }

            // Cross-fades only when the stance or move type actually changes, so repeated requests
            // do not restart the clip.
            if (moveState != Info.StateMove || typeState != Info.TypeMove)
            {
                Info.StateMove = moveState;
                Info.TypeMove = typeState;
                ChangeState();
            }
        }

        public void Update()
        {
            CheckInput();
            float speed = CommonCharacterInfo.Speed[(int)Info.LinearMove];
            // TypeMove is tested as bit flags. Z is 1 for Linear plus the local forward input for
            // Free2D, times the speed. For example, Free2D alone with RelativeMoveDir (0.6, 0,
            // 0.8) and Speed 0.5 gives Z 0.4 and X 0.3, while Linear alone at speed 1 gives Z 1
            // and X 0 whatever the input.
            Anim.SetFloat(AnimHashes.Z, (((Info.TypeMove & CharacterMoveType.Linear) != 0 ? 1 : 0) + Input.RelativeMoveDir.z * ((Info.TypeMove & CharacterMoveType.Free2D) != 0 ? 1 : 0)) * speed, Input.DampAnim, TimeManager.TimeDeltaTime);
            Anim.SetFloat(AnimHashes.X, Input.RelativeMoveDir.x * (((Info.TypeMove & CharacterMoveType.Free2D) != 0 ? 1 : 0)) * speed, Input.DampAnim, TimeManager.TimeDeltaTime);
        }
    }

    /// <summary>
    /// Main state for the ground. It holds one sub-state per CharacterGroundState and switches
    /// between Move and Fall by looking at pending fall requests.
    /// </summary>
    class GroundState : ThirdPersonState, IState
    {
        private IState[] subStates;

        private IState curSubState;

        public GroundState(StatesThirdCharacter info, InputThirdCharacter input, Animator anim) : base(info, input, anim)
        {
            subStates = new IState[CountEnums.CountCharacterGroundStates];
            // Temp and Fight do nothing, and PrepareFight only cross-fades to the fight None state
            // when entered. Entries not set here stay null.
            subStates[(int)CharacterGroundState.Temp] = new TempState(() => { });
            subStates[(int)CharacterGroundState.Fall] = new FallState(info, input, anim);
            subStates[(int)CharacterGroundState.Move] = new MoveState(info, input, anim);
            subStates[(int)CharacterGroundState.Fight] = new TempState(() => { });
            subStates[(int)CharacterGroundState.PrepareFight] = new TempState(() =>
            {
                // set shot stance
                Anim.CrossFadeInFixedTime(AnimHashes.FightStates[(int)CharacterFightState.None], 0.25f, CommonCharacterInfo.DownLayer);
            });
        }

        private void ChangeState()
        {
            if (curSubState != null)
            {
                curSubState.Exit();
            }
            // Info.GroundState must name a filled entry, or Start would be called on null.
            curSubState = subStates[(int)Info.GroundState];
            curSubState.Start();
        }

        public void Exit()
        {
            if (curSubState != null)
            {
                curSubState.Exit();
            }

            // Resetting to None means the next CheckInput after re-entering always sees a change
            // and starts Move or Fall again.
            Info.GroundState = CharacterGroundState.None;
        }

        public void Start()
        {
            ChangeState();
        }

        void CheckInput()
        {
            CharacterGroundState groundState = Info.GroundState;

            // Reads only the requested fall state; Info.FallState itself is written by the
            // FallState sub-state. A current fall or a pending request for a fall state other than
            // None keeps Fall. A None request switches to Move, and ChangeState then calls
            // FallState.Exit, which sets FallState back to None.
            CharacterFallState fallState = Info.FallState;
            for (int i = 0; i < Input.FallState.Length; i++)
            {
                if (Input.FallState[i] > 0)
                {
                    fallState = (CharacterFallState)i;
                    break;
                }
            }

            // Copied on every update, so LinearMove always follows Input.LinearMove rather than
            // any value written directly.
            Info.LinearMove = (TypeLinearMove)Input.LinearMove;

            // select fall or move state
            if(fallState != CharacterFallState.None)
            {
                groundState = CharacterGroundState.Fall;
            }
            else
            {
                groundState = CharacterGroundState.Move;
            }

            if (Info.GroundState != groundState)
            {
                Info.GroundState = groundState;
                ChangeState();
            }
        }

        public void Update()
        {
            CheckInput();
            curSubState.Update();
        }
    }

    class FallState : ThirdPersonState, IState
    {
        /// <summary>
        /// The UpLayer weight saved in Start and put back in Exit.
        /// </summary>
        private float prevWeight;

        public FallState(StatesThirdCharacter info, InputThirdCharacter input, Animator anim) : base(info, input, anim)
        {
        }

        private void ChangeState()
        {
            if (Info.FallState != CharacterFallState.None)
            {
                Anim.CrossFadeInFixedTime(AnimHashes.FallStates[(int)Info.FallState], 0.25f, CommonCharacterInfo.DownLayer);
            }
        }

        public void Exit()
        {
            Info.FallState = CharacterFallState.None;
            Anim.SetLayerWeight(CommonCharacterInfo.UpLayer, prevWeight);
			var characterCombat = Anim.GetComponent<CharacterCombat>();
			if (characterCombat != null)
			{
				characterCombat.ResumeCombatAnimation();
			}
        }

        public void Start()
        {
            // The upper layer is muted during the fall so the upper body does not play over it.
            // Exit restores the saved weight.
            prevWeight = Anim.GetLayerWeight(CommonCharacterInfo.UpLayer);
            Anim.SetLayerWeight(CommonCharacterInfo.UpLayer, 0);
            ChangeState();
        }

        void CheckInput()
        {
            CharacterFallState fallState = Info.FallState;
            for (int i = 0; i < Input.FallState.Length; i++)
            {
                if (Input.FallState[i] > 0)
                {
                    fallState = (CharacterFallState)i;
                    break;
                }
            }

            if(fallState != Info.FallState)
            {
                Info.FallState = fallState;
                ChangeState();
            }
        }

        public void Update()
        {
            CheckInput();
            // Guards against the fall clip being replaced. If neither the current nor the next
            // base-layer state is a fall state other than None, the fall cross-fade is issued
            // again. next is 0 when no transition is running.
            AnimatorStateInfo state = Anim.GetCurrentAnimatorStateInfo(CommonCharacterInfo.DownLayer);
            AnimatorStateInfo nextState = Anim.GetNextAnimatorStateInfo(CommonCharacterInfo.DownLayer);
            int cur = state.shortNameHash;
            int next = nextState.shortNameHash;
            bool isOK = false;
            for (int i = 0; i < AnimHashes.FallStates.Length; i++)
            {
                if (i == (int)CharacterFallState.None)
                {
                    continue;
                }

                // A fall clip playing or being faded to: the fall animation is on.
                if (cur == AnimHashes.FallStates[i] || next == AnimHashes.FallStates[i])
                {
                    isOK = true;
                    break;
                }
            }
            if(!isOK)
            {
                ChangeState();
            }
        }
    }

    /// <summary>
    /// Sub-state that only runs an optional action when entered; Exit and Update do nothing. Its
    /// members are explicit interface implementations, so they can be called only through IState.
    /// </summary>
    class TempState : IState
    {
        Action start;

        public TempState(Action actStart)
        {
            start = actStart;
        }

        public bool Finish
        {
            get { return false; }
        }

        void IState.Exit()
        {
        }

        void IState.Start()
        {
            if(start != null)
            {
                start();
            }
        }

        void IState.Update()
        {
        }
    }
}
