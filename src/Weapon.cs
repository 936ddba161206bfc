/*
 * Holds one character's weapon state and turns shoot requests into aiming rays toward the
 * crosshair target. EbaniyKostilForShoot picks the path by ShootingMode. CUSTOM sets IsShoot at
 * once. HALLWAY only starts when the crosshair has a target, and sets IsShoot after a half-second
 * coroutine. Update then calls Shooting every frame while IsShoot holds, or once after a click.
 * With no target, it schedules DropHands one second after the target is lost. Subtype cycling
 * steps through the enum, wrapping at CountSubtypes.
 */
using GlobalEnums;
using System.Collections;
using UnityEngine;

public class Weapon : MonoBehaviour {

	/// <summary>
	/// Состояние оружия
	/// </summary>
	public enum StateWeapon {Busy, Ready, Reload, BetweenAttacks, Switch}  
	
	/// <summary>
	/// Находится ли перс с оружием в руках
	/// </summary>
	public bool InHands = false;

	/// <summary>
	/// Текущее состояние оружия.
	/// </summary>
	public StateWeapon state;

	private bool isReady;							//действительно ли текущее состояние это состояние готовности            			
	/// <summary>
	/// This is the wait each state coroutine below holds its state for.
	/// </summary>
	private YieldInstruction currentYI;				//выбранный subType, определяет время ожидания и режим стрельбы
	private IEnumerator[] timesTo;					//события для выбора текущего состояния оружия

	public System.Action<Weapon> Change;			// при изменении опорного массива.
	public System.Action ChangeMelee;
	public WeaponsSubTypes	CurrentTypeWeapon;		// Выбранный типа оружия.
	public System.Action<PropertiesWeapon> ChangePWGun;
	private bool IsInit = false;
	[HideInInspector]
	public PropertiesWeapon PW;
	private Transform PlayerTransform;
	private CharacterInfo character;
	private Animator m_Animator;
	private int idGun;
	private bool IsShoot = false;
	private bool isTarget = false;
	private bool isClickShoot;
	private bool isReloading;
	private bool isPrepareForShooting = false;
	public WeaponMode ShootingMode = WeaponMode.CUSTOM;   // тип стрельбы
	public int Accuracy = 50;
	[HideInInspector]
	public bool shootingAllowed = true;

	#region method state

	/// <summary>
	/// Each of these coroutines holds its state for the length of currentYI and then sets Ready. A
	/// null currentYI holds it for a single frame.
	/// </summary>
	private IEnumerator TimeToBetweenAttacks()
	{
		state = StateWeapon.BetweenAttacks;
		yield return  currentYI;
		state = StateWeapon.Ready;
	}
	/// задержка перезарядки.
	private IEnumerator TimeToReload()
	{
		state = StateWeapon.Reload;
		yield return  currentYI;
		state = StateWeapon.Ready;
	}
	private IEnumerator TimeToSwitch()
	{
		state = StateWeapon.Switch;
		yield return  currentYI;
		state = StateWeapon.Ready;
	}

	#endregion

	/// <summary>
	/// Атаковать оружием
	/// </summary>
	/// <param name="attack"></param>
	public void Attack(TypeAttack attack, Vector3 dir, Transform root)
	{
	}
	/// <summary>
	/// Главный метод для вызова атаки
	/// </summary>
	/// <param name="attack">Attack.</param>
	public void Attack(TypeAttack attack)
	{
	}

	/// <summary>
	/// Выбрать оружие по его sub типу оружия.
	/// </summary>
	/// <param name="subType"></param>
	public bool ChooseWeapon(WeaponsSubTypes subType) {
		return true;
	}



	#region BROAD_CAST EVENT
	/// <summary>
	/// Broadcasts the change PW gun.
	/// </summary>
	/// <param name="pw">Pw.</param>
	private void OnChangePWGun(PropertiesWeapon pw)
	{
		if (ChangePWGun != null) ChangePWGun(pw);
	}

	private void OnReload()
	{
		character.Anim.SetTrigger(AnimHashes.t_Reload);
	}
	/// <summary>
	/// Reloads the complete.
	/// </summary>
	private void ReloadComplete()
	{
	}
	#endregion

	/// <summary>
	/// Choosees the next type of weapon.
	/// </summary>
	public void ChooseNextSubTypeWeapon() {
		var subType = CurrentTypeWeapon;
		do {
			// Stepping past the last subtype (index CountSubtypes - 1) wraps to 0. Stopping at
			// MELEE_FIST keeps the loop finite even if ChooseWeapon accepts nothing.
			subType = (WeaponsSubTypes) (((int)subType + 1) % WeaponStaticData.CountSubtypes);
		} while (!ChooseWeapon (subType) && subType != WeaponsSubTypes.MELEE_FIST);
	}

	/// <summary>
	/// Choosees the prev type weapon.
	/// </summary>
	public void ChoosePrevSubTypeWeapon() {

		var subType = CurrentTypeWeapon;
		do {
			int i = (int)subType - 1;
			// Stepping back from index 0 wraps to the last subtype.
			if (i < 0) i = WeaponStaticData.CountSubtypes - 1;
			subType = (WeaponsSubTypes)i;
		} while (!ChooseWeapon (subType) && subType != WeaponsSubTypes.MELEE_FIST);
	}

    #region MONOBEHAVIOR
    void Awake()
    {
	
        // This needs a CharacterInfo on the same GameObject; its transform and animator are cached
        // for aiming and triggers.
        character = GetComponent<CharacterInfo>();
		PlayerTransform = character.TF;
		m_Animator = character.Anim;
    }

	/// <summary>
	/// При включении оружия.
	/// </summary>
	void OnEnable()
	{
		CheckGun ();
	}
	public void CheckGun()
	{
	}

	private void ContinueShoot()
	{
		isClickShoot = true;
		// In CUSTOM mode with the crosshair on and no target, a click also looks for the next
		// target.
		if (ShootingMode == WeaponMode.CUSTOM 
			&& PlayerCrosshair.Instance.enabled 
			&& PlayerCrosshair.Instance.TARGET == null)
		{
			PlayerCrosshair.Instance.FindNextTarget();
		}
	}

	public void EbaniyKostilForShoot(bool _state)
	{
		// Modes other than CUSTOM and HALLWAY ignore the request.
		switch (ShootingMode)
		{
			case WeaponMode.CUSTOM:
			{
				ShootOn(_state);
				break;
			}
			case WeaponMode.HALLWAY:
			{
				OnShootHallWay(_state);
				break;
			}
		}
	}

	private void ShootOn(bool _state)
    {
	    if (_state)
	    {
				IsShoot = true;
		    StartShooting();
	    }
	    else
	    {
				IsShoot = false;
			// On release, the hands drop one second later if nothing is targeted; if a target is
			// held, a pending drop is cancelled.
			if (PlayerCrosshair.Instance.TARGET == null)
				Invoke("DropHands", 1f);
		    else CancelInvoke("DropHands");
	    }
    }

	/// <summary>
	/// One WaitForSeconds is kept and reused for every hallway shot.
	/// </summary>
	private YieldInstruction hallwayShotDelay = new WaitForSeconds(0.5f);
	private void OnShootHallWay(bool _state)
	{
		if (_state)
		{
			// A press only counts with a target and no shot already pending; otherwise both flags
			// are cleared.
			if (PlayerCrosshair.Instance.HAS_TARGET && !isPrepareForShooting)
			{
				// Only the player's own GameObject forwards the shoot state to the hallway
				// controller.
				if (TestHallwayController.I != null && Player.Info.GO == gameObject)
					TestHallwayController.I.mainCharacterCtrl.Shooooooting(_state);
				isPrepareForShooting = true;
				StartCoroutine("ShootInHallwayMode");
			}
			else
			{
				IsShoot = isPrepareForShooting = false;
			}
		}
		else
		{
			if (TestHallwayController.I != null && Player.Info.GO == gameObject)
				TestHallwayController.I.mainCharacterCtrl.Shooooooting(_state);
			StopCoroutine("ShootInHallwayMode");
			IsShoot = isPrepareForShooting = false;
			if (PlayerCrosshair.Instance.TARGET == null)
				Invoke("DropHands", 1f);
			else CancelInvoke("DropHands");
		}
	}

	private IEnumerator ShootInHallwayMode()
	{
		yield return hallwayShotDelay;
		IsShoot = true;
		StartShooting();
	}

	public void StartShooting()
	{
		CancelInvoke("DropHands");
		
	}
	
	void Update()
    {
	    // The weapon disables itself for good when no crosshair instance exists.
	    if (PlayerCrosshair.Instance == null)
	    {
		    this.enabled = false;
		    return;
	    }
		// A pending click fires once even if IsShoot is false.
		if (isClickShoot)
		{
			isClickShoot = false;
			Shooting ();
		}
		else if (IsShoot) Shooting();
		else if (PlayerCrosshair.Instance.TARGET == null)
		{
			// isTarget makes DropHands get scheduled only once per loss of target, not every
			// frame.
			if (isTarget)
			{
				isTarget = false;
				Invoke("DropHands", 1f);
			}
		} else
		{
			CancelInvoke("DropHands");
			if (!isTarget)
			{
				isTarget = true;
			}
		}
	}

	void DropHands()
	{
	}
	public void UnShootKostil()
	{
	}

	public void Shooting()
	{
		if (PlayerTransform != null)
		{
			var ray = new Ray();
			if (PlayerCrosshair.Instance.TARGET != null)
			{
				// The origin is lifted 1.4 units up, plus 0.1 ahead in CUSTOM or 5 ahead
				// otherwise. With the player at the origin facing +z, that gives (0, 1.4, 0.1) or
				// (0, 1.4, 5). The direction runs from 0.4 above the player to 0.4 above the
				// target, so the origin offset is not part of it.
				ray.origin = PlayerTransform.position + new Vector3(0, 0.4f, 0) + (ShootingMode == WeaponMode.CUSTOM ? PlayerTransform.forward * 0.1f + PlayerTransform.up : PlayerTransform.forward*5f + PlayerTransform.up);
				ray.direction = PlayerCrosshair.Instance.TARGET.position + new Vector3(0,0.4f,0) - (PlayerTransform.position + new Vector3(0, 0.4f, 0));
			}
			else
			{
				ray.origin = PlayerTransform.position + new Vector3(0, 0.4f, 0) + (ShootingMode == WeaponMode.CUSTOM ? PlayerTransform.forward * 0.1f + PlayerTransform.up : PlayerTransform.forward * 5f + PlayerTransform.up);
				// With no target, the ray goes straight along the player's forward.
				ray.direction = PlayerTransform.forward;
			}
        }

	}
	#endregion
}
