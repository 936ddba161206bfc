/*
 * Handles the player's tap-to-lock targeting. Update reads touches in the lower-left part of the
 * screen, and a short tap sphere-casts from the camera through the tap point. CheckTargets hands
 * the first suitable hit to SetTarget. While a lock holds, Update turns the player toward it and
 * releases it when it dies, leaves view or range, or is blocked. FindNextTarget picks the nearest
 * living visible renderer from meshList. SetTarget switches the camera to AUTO, and DisableTarget
 * returns it to FREE_LOOK.
 */
using UnityEngine;

public class PlayerCrosshair : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awoken instance is the one PlayerWeaponControl
    /// reads.
    /// </summary>
    public static PlayerCrosshair Instance;

    public Transform TARGET
    {
        get { return targetTransform; }
    }

    public bool HAS_TARGET
    {
        get { return targetTransform != null; }
    }

    [HideInInspector]
    public TargetCrosshair Crosshair;

    [HeaderAttribute("Camera:")]
    [HideInInspector]
    public FreeLookCam Cam;
    /// <summary>
    /// Fraction of the screen that accepts tap input, measured from the bottom-left origin. With
    /// 0.7 on a 1920x1080 screen, a touch counts only if x &lt;= 1344 and y &lt;= 756.
    /// </summary>
    public float K_SCREEN = 0.7f;
    Camera MotionCamera;

    [HeaderAttribute("Player:")]
    Transform playerTrans;
    MobileJoystick Joystick;

    [HeaderAttribute("Meshes:")]
    System.Collections.Generic.List<Renderer> meshList = new System.Collections.Generic.List<Renderer>();

    Transform targetTransform;
    bool fakeTarget;
    public Transform FakeAimPoint;

    public bool FakeTarget { get { return fakeTarget; } }

    Quaternion targetRotation;
    Quaternion playerTargetRotation;
    float m_TurnSmoothing = 10f;

    /// <summary>
    /// Every read moves FakeAimPoint to a spot 1.6 units up and 10 units ahead of this object, even
    /// when a target exists. Without a target it returns that point; otherwise it returns what
    /// FindAimTF("AimPoint") gives for the target. FakeAimPoint must be assigned.
    /// </summary>
    public Transform AIMPOINT { get { FakeAimPoint.position = this.transform.position + Vector3.up * 1.6f + this.transform.forward * 10.0f; return targetTransform == null ? FakeAimPoint : targetTransform.FindAimTF("AimPoint"); } }

    Vector2 startPos;
    float inverseDpi = 96;

    Healther targetHealther;
    Healther playerHealther;
    CarLife carHealther;

    /// <summary>
    /// выделенная меш цель
    /// </summary>
    Renderer meshChanged;
    Animator playerAnimator;

    /// <summary>
    /// Set to 100 by CheckTargets. Update compares squared distance against its square, so 100
    /// gives a limit of 10000.
    /// </summary>
    float weaponRange = 100;

    [SerializeField]
    public bool CheckRaycast = true;

	/// <summary>
	/// Needs Player.Info to be set up already. The four screen bounds are computed once here, so
	/// later resolution changes are not picked up.
	/// </summary>
	private void Awake
		()
	{
        Instance = this;
        playerHealther = Player.Info.LifeControl;
        inv = Player.Info.Inventory;
        inverseDpi = 1.0f / Screen.dpi;
        this.Crosshair = GetComponent<TargetCrosshair>();
        playerTrans = transform;
        playerAnimator = GetComponent<Animator>();
		ScreenWidthMax = Screen.width * K_SCREEN;
		ScreenHeightMax = Screen.height * K_SCREEN;
		ScreenWidthMin = Screen.width * (1.0f - K_SCREEN);
		ScreenHeightMin = Screen.height * (1.0f - K_SCREEN);
		chara = GetComponent<CharacterInfo>();
	}

    float ScreenWidthMax;
    float ScreenHeightMax;
	float ScreenWidthMin;
	float ScreenHeightMin;

    bool isSetTarget;
    CharacterInfo chara;
    CharacterInventory inv;

	/// <summary>
	/// Relies on FreeLookCam.I and MobileJoystick.I existing by Start. Pressing the vehicle button
	/// drops any lock.
	/// </summary>
	private void Start
		()
	{
		Cam = FreeLookCam.I;
		Joystick = MobileJoystick.I;
		MotionCamera = Cam.cam;
        UserInterfaceCallback.ClickButtonVeh += DisableTarget;
    }

    private void OnDisable()
	{
        DisableTarget();
    }

    private void OnDrawGizmosSelected()
	{
        if (FakeAimPoint != null)
		{
            Gizmos.DrawSphere(FakeAimPoint.position, 0.2f);
        }
    }

    /// <summary>
    /// While the player is in a vehicle the whole method returns early, including the weapon check
    /// at the end.
    /// </summary>
    private void Update()
    {
        if (Player.Info.GetCarControl.CharInVehicle)
        {
            return;
        }
        // DisableTarget may run several times in one frame here; it only touches camera state
        // while isSetTarget is true.
        if (targetTransform == null) { DisableTarget(); }
        if (targetHealther != null && !targetHealther.isLived) { DisableTarget(); }
        if (carHealther != null && carHealther.Life <= 0) { DisableTarget(); }
        if (!playerHealther.isLived || Player.Info.MoveControl.IsFallState) { DisableTarget(); }

        if (!GameController.Paused && playerHealther.isLived)
        {
            int touchCount = Input.touchCount;

			if (touchCount > 0)
			{
				for (int index = 0; index < touchCount; index++)
				{
                    var touch = Input.GetTouch(index);

                    Vector3 pos = touch.position;
					// Only the lower-left K_SCREEN region counts, which leaves the rest of the
					// screen to other controls.
					if (pos.x <= ScreenWidthMax && pos.y <= ScreenHeightMax)
					{
						if (touch.phase == TouchPhase.Began)
						{
							startPos.x = pos.x;
							startPos.y = pos.y;
						}
						else if (touch.phase == TouchPhase.Ended)
						{
							// The tap test scales squared pixel travel by inverseDpi, so it is not
							// a true distance in inches. At 400 dpi, 90 px gives 8100/400 = 20.25
							// and counts as a tap. 100 px gives exactly 25 and does not.
							if ((((pos.x - startPos.x) * (pos.x - startPos.x) + (pos.y - startPos.y) * (pos.y - startPos.y))) * inverseDpi < 25)
							{
								// Resets the start point so an Ended touch with no matching Began
								// measures from the origin.
								startPos = TransEx.V2Zero;
								CheckTargets(pos);
							}
						}
					}
				}
			}

            if (targetTransform != null)
            {
                Vector3 direction = targetTransform.position - playerTrans.position;

                Vector2 joystickPoint = Joystick.MotionPoint;
                // The character is turned toward the target only while the joystick's x lies
                // within ±0.8; stronger sideways input is left to the player.
                if (joystickPoint.x < 0.8f && joystickPoint.x > -0.8f)
                {
                    // Only the yaw of the look direction is taken; the player's current pitch and
                    // roll are kept when the rotation is rebuilt.
                    targetRotation = Quaternion.LookRotation(direction, TransEx.V3Up);
                    Vector3 PlayerEuler = playerTrans.rotation.eulerAngles;
                    PlayerEuler.y = targetRotation.eulerAngles.y;
                    playerTargetRotation = Quaternion.Euler(PlayerEuler);
                    var dif = PlayerEuler.y - playerTargetRotation.eulerAngles.y;
                    playerTrans.rotation = dif > 2.5f || dif < -2.5f ? Quaternion.Lerp(playerTrans.rotation, playerTargetRotation, (m_TurnSmoothing) * TimeManager.TimeDeltaTime) : playerTargetRotation;
                }
                var angle = Vector3.Angle(direction, Cam.thisTrans.forward);
                // The lock is released when the renderer is missing or hidden, when the target is
                // more than 60 degrees off the camera's forward, or when it is at least
                // weaponRange away. The range test compares squared lengths, which avoids a square
                // root.
                if (meshChanged == null || !meshChanged.isVisible || System.Math.Abs(angle) > 60 || (direction.x * direction.x + direction.y * direction.y + direction.z * direction.z) >= weaponRange * weaponRange)
                {
                    DisableTarget();
                }
                // Returning here skips the line-of-sight and weapon checks for the rest of this
                // frame.
                if (targetHealther != null && targetHealther.HP <= 0)
                {
                    DisableTarget();
                    return;
                }
                // The ray runs from the camera toward the combat aim target and stops one unit
                // short of it. Any hit against the given layer mask in between counts as blocked.
                if (CheckRaycast)
                {
                    var TargetAim = chara.CombatControl.AimTarget;
                    if (TargetAim != null)
                    {
                        var dir = chara.CombatControl.AimTarget.position - FreeLookCam.I.camTrans.position;
                        RaycastHit hit;
                        if (Physics.Raycast(FreeLookCam.I.camTrans.position, dir, out hit, dir.magnitude - 1, -402653184, QueryTriggerInteraction.Ignore))
                        {
                            DisableTarget();
                        }
                    }
                }
            }
        }
        // Runs even while paused. Holding no weapon or fists always drops the lock.
        var weaponSubType = (WeaponsSubTypes)inv.Weapons.CurrentSubTypeWeapon;
        if (weaponSubType == WeaponsSubTypes.NONE || weaponSubType == WeaponsSubTypes.FISTS)
        {
            DisableTarget();
        }
    }

    /// <summary>
    /// Also drops the lock when the target has no Healther, which includes a vehicle locked through
    /// CarLife alone.
    /// </summary>
    public void CheckTarget()
    {
        if (targetHealther == null || ((targetHealther != null && targetHealther.HP <= 0)))
        {
            DisableTarget();
        }
    }

    /// <summary>
    /// Registry of candidate renderers for FindNextTarget; null and duplicate entries are ignored.
    /// </summary>
    public void AddMeshToList(Renderer mesh)
    {
        if (mesh != null && !meshList.Contains(mesh))
        {
            meshList.Add(mesh);
        }
    }

    public void RemoveMeshFromList(Renderer mesh)
    {
        if (mesh != null && meshList.Contains(mesh))
        {
            meshList.Remove(mesh);
        }
    }

    /// <summary>
    /// Candidates are visible renderers with a living Healther in their parents. The parent
    /// transform must be within 60 units (3600 squared) and less than 60 degrees from the camera's
    /// forward. A linecast from one unit ahead of and above the player must first hit a collider
    /// tagged "AI". The nearest passing candidate wins. Without a usable weapon it returns false
    /// and leaves any current lock untouched.
    /// </summary>
    public bool FindNextTarget()
    {
        RaycastHit hit;
        bool bResult = false;
        Transform targ = null;
        var weaponSubType  = (WeaponsSubTypes)inv.Weapons.CurrentSubTypeWeapon;
        if (weaponSubType != WeaponsSubTypes.NONE && weaponSubType != WeaponsSubTypes.FISTS)
        {
            var weapon = inv.Weapons.CurrentWeapon;
            float dist = 3600;
            meshChanged = null;
            float disttemp;
            Renderer mesh = null;
            // Walks backwards so RemoveAt of destroyed renderers does not skip the next entry.
            for (int i = meshList.Count - 1; i >= 0; i--)
            {
                mesh = meshList[i];
                if (mesh == null)
                {
                    meshList.RemoveAt(i);
                }
                else
                {
                    if (mesh.isVisible)
                    {
                        var health = mesh.GetComponentInParent<Healther>();
                        if (health != null && health.HP > 0)
                        {
                            // The renderer's parent is treated as the target, so each registered
                            // renderer needs a parent transform.
                            var tr = mesh.transform.parent;
                            var dir = tr.position - playerTrans.position;
                            disttemp = dir.x * dir.x + dir.y * dir.y + dir.z * dir.z;
                            var camFrw = Cam.thisTrans.forward;
                            var ang = Vector3.Angle(dir, camFrw);
                            // With <=, a later candidate at exactly the same distance replaces the
                            // earlier one.
                            if (disttemp <= dist && ang < 60 && ang > -60)
                            {
                                if (Physics.Linecast(playerTrans.position + camFrw + TransEx.V3Up, tr.position + TransEx.V3Up, out hit))
                                {
                                    if (hit.collider.CompareTag("AI"))
                                    {
                                        dist = disttemp;
                                        meshChanged = mesh;
                                        targ = tr;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (meshChanged != null && meshChanged.isVisible)
            {
                bResult = true;
                SetTarget(targ, true);
            }
            else
            {
                DisableTarget();
            }
        }

        return bResult;
    }

    /// <summary>
    /// isMeshFinded is true when FindNextTarget has already set meshChanged, so the renderer lookup
    /// is skipped. A target is accepted if it is a vehicle whose CarLife has Life &gt; 0, or if it
    /// has a Healther with HP &gt; 0 that is not invulnerable. Otherwise DisableTarget clears the
    /// fields just assigned.
    /// </summary>
    void SetTarget(Transform targ, bool isMeshFinded = false)
    {
        if (targ != null)
        {
            // Uses Unity's implicit Object-to-bool conversion, which is true when the component
            // exists.
            bool isVeh = targ.GetComponent<VehicleInfo>();
            targetTransform = targ;
            if (isVeh)
            {
                carHealther = targetTransform.GetComponent<CarLife>();
            }
            targetHealther = targetTransform.GetComponent<Healther>();
            if ((isVeh && carHealther != null && carHealther.Life > 0) || (targetHealther != null && targetHealther.HP > 0 && !targetHealther.isInvulnerable))
            {
                if (!isMeshFinded)
                {
                    meshChanged = (isVeh ? (Renderer)targetTransform.GetComponentInChildren<MeshRenderer>() : targetTransform.GetComponentInChildren<SkinnedMeshRenderer>());
                }

                // Saves the camera's state before switching to AUTO. DisableTarget later
                // overwrites PrevState with FREE_LOOK instead of restoring it.
                Cam.PrevState = Cam.CurrentState;
                Cam.CurrentState = CameraState.AUTO;
                Crosshair.SetTarget(targetTransform);
                targetRotation = Quaternion.LookRotation(targetTransform.position - playerTrans.position, TransEx.V3Up);
                // Stores a goal rotation that keeps the player's pitch and roll and takes the yaw
                // toward the target.
                playerTargetRotation = Quaternion.Euler(playerTrans.rotation.eulerAngles.x, targetRotation.eulerAngles.y, playerTrans.rotation.eulerAngles.z);
                isSetTarget = true;
            }
            else
            {
                DisableTarget();
            }

        }
    }

    /// <summary>
    /// The crosshair and health references are always cleared. CharacterCombat.Target is reset only
    /// when a target transform was actually held.
    /// </summary>
    void ManualDisable()
    {
        meshChanged = null;
        targetHealther = null;
        carHealther = null;
        Crosshair.ClearTarget();
        if (targetTransform == null) { return; }
        targetTransform = null;
        GetComponent<CharacterCombat>().Target = null;
    }

    /// <summary>
    /// Camera state changes only if SetTarget had accepted a lock, so repeated calls leave the
    /// camera alone.
    /// </summary>
    public void DisableTarget()
    {
        ManualDisable();
        if (isSetTarget)
        {
            Cam.CurrentState = Cam.PrevState = CameraState.FREE_LOOK;
        }
        isSetTarget = false;
    }

    /// <summary>
    /// Casts a 0.2-radius sphere along the tap ray for 90 units (0.9 × 100). The first qualifying
    /// hit in the returned array is locked. A hit qualifies if it is tagged TrafficCar or AI, or
    /// carries GroundVehicle or CharacterInfo, and is not the player's own object. A GroundVehicle
    /// whose details set BlockHowTarget is rejected. With no weapon, or no qualifying hit, the lock
    /// is dropped.
    /// </summary>
    void CheckTargets(Vector3 pos)
    {
        var weaponSubType = (WeaponsSubTypes)inv.Weapons.CurrentSubTypeWeapon;
        if (weaponSubType != WeaponsSubTypes.NONE && weaponSubType != WeaponsSubTypes.FISTS)
        {
            Ray ray = MotionCamera.ScreenPointToRay(pos);
            weaponRange = 100;
            var colls = Physics.SphereCastAll(ray, 0.2f, weaponRange * 0.9f, -5, QueryTriggerInteraction.UseGlobal);
            for (int i = 0, size = colls.Length; i < size; i++)
            {
                Collider col = colls[i].collider;
                var groundVehicle = col.GetComponent<GroundVehicle>();
                var take = (col.CompareTag("TrafficCar") || col.CompareTag("AI") || groundVehicle != null || col.GetComponent<CharacterInfo>()) && Player.Info.GO != col.gameObject;
                if (take && groundVehicle != null && groundVehicle.Details.BlockHowTarget) { take = false; }
                if (col != null && take)
                {
                    SetTarget(col.transform);
                    return;
                }
            }
        }
        DisableTarget();
    }
}
