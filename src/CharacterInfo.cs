/*
 * Acts as the hub of a character. Init runs from Awake unless it was already called. It caches the
 * root's Rigidbody, Animator and CapsuleCollider, finds the health, drop, vehicle-entry and other
 * subsystems among children (inactive ones included), and registers itself with every
 * CharacterLimb. It then calls InitContainer on each child IContainerInit so they can read those
 * references. Start creates the bindings switched on in the inspector, each wiring events between
 * two subsystems. For hits, damage goes to LifeControl, effects to CharacterEffectReceiver and
 * range hits to this object; the other receivers are null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Содержит ссылки на составляющие объекта Персонаж.
/// </summary>
public class CharacterInfo : MonoBehaviour,IOwner,IReceiver,IRangeHitReceiver
{
	#region Unity Elements
	
	/// <summary>
	/// These NonSerialized references are not saved with the scene; most of them are looked up in
	/// Init and its helpers.
	/// </summary>
	[System.NonSerialized]public Transform TF;
	[System.NonSerialized]public Transform Parent;

	[System.NonSerialized]public GameObject GO;

	/// <summary>
	/// Физическое тело.
	/// </summary>
	[System.NonSerialized]public Rigidbody RB;

	// Вызов анимаций.
	[System.NonSerialized]public Animator Anim;

	// Капсула коллайдер.
	[System.NonSerialized]public CapsuleCollider CLD;

	#endregion

	#region Scripts Charactrers

	/// <summary>
	/// Управление параметрами жизни.
	/// </summary>
	[System.NonSerialized] public Healther LifeControl;

	/// <summary>
	/// Управление перемещением.
	/// </summary>
	[System.NonSerialized] public ThirdPersonCharacter MoveControl;

	/// <summary>
	/// Управление ИИ.
	/// </summary>
	[System.NonSerialized] public ImprovedAICharacterControl AI;

	/// <summary>
	/// Контрол захода в машину.
	/// </summary>
	[System.NonSerialized]public VisualGetInCar GetCarControl;

	/// <summary>
	/// Управление характеристиками.
	/// </summary>
	[System.NonSerialized]public Character Character;

	[System.NonSerialized]public IKController IK;
	[System.NonSerialized]public AnimatorWrapper AW;
	[System.NonSerialized]public CharacterCombat CombatControl;

	[System.NonSerialized]public CharacterInventory Inventory;

	[System.NonSerialized]public NPC_HumanAI_Controller  NPC_AI;

	[System.NonSerialized]public CharacterEffectReceiver CharacterEffectReceiver;

	[System.NonSerialized]public DropOnEvents DropOnDeath;

	[System.NonSerialized]public Weapon WeaponControl;

	[System.NonSerialized]public Damager DamagerControl;

	/// <summary>
	/// Set at the end of Init, so Init can be called before Awake and Awake will not repeat it.
	/// </summary>
	private bool isInit;

	/// <summary>
	/// Filled by GetLimbs during Init. CheckIgnoreObject, the limb damage setters and
	/// SetRangeHitAbsorbLogicImpulse loop over it, so they need Init to have run.
	/// </summary>
	private CharacterLimb[] limbs;

	/// <summary>
	/// These three flags decide which bindings CharacterBindsElements creates in Start.
	/// </summary>
	[SerializeField] bool BindInvVSCombat = true;
	[SerializeField] bool BindAIvsCombat = true;
	[SerializeField] bool m_BindAIvsVehicleControl = true;

	#endregion

	/// <summary>
	/// Bind(true) subscribes a binding's handlers and Bind(false) removes them. Each implementation
	/// removes its handlers before adding them, so repeated Bind(true) calls leave one
	/// subscription.
	/// </summary>
	private interface IBind
	{
		void Bind(bool state);
	}

	/// <summary>
	/// Links the inventory and combat control both ways. An inventory weapon change calls
	/// CombatControl.CallChangeWeapon, and combat control's ChangeWeapon event runs OnChangeWeapon,
	/// which reads the inventory's current weapon.
	/// </summary>
	private class BindInventoryVSCombat : IBind
	{
		CharacterInfo character;

		/// <summary>
		/// While true, inventory weapon changes are not passed on to combat control.
		/// </summary>
		public bool InstanceSwitchWeapon;

		public BindInventoryVSCombat(CharacterInfo chara)
		{
			character = chara;
			// Needs Inventory and CombatControl to be set, which holds once Init has run; the
			// binding is built in Start.
			character.Inventory.Weapons.DefaultWeapon = character.CombatControl.DefaultWeapon;
		}

		public void Bind(bool state)
		{
			// Removing first makes the unsubscribe happen for both true and false; -= on a handler
			// that is not subscribed does nothing.
			character.CombatControl.ChangeWeapon -= OnChangeWeapon;
			character.Inventory.Weapons.ChangeCurrentWeapon -= OnChangeCurrentWeaponFromInventory;

			if(state)
			{
				character.CombatControl.ChangeWeapon += OnChangeWeapon;
				character.Inventory.Weapons.ChangeCurrentWeapon += OnChangeCurrentWeaponFromInventory;
			}
		}

		private void OnChangeCurrentWeaponFromInventory()
		{
			if(InstanceSwitchWeapon)
			{
				return;
			}

			character.CombatControl.CallChangeWeapon();
		}

		private void OnChangeWeapon()
		{
			var globalWeapon = character.Inventory.Weapons.CurrentWeapon;
			// The weapon type is compared with combat control's current type. A matching type only
			// re-equips the inventory slot in the else branch below.
			int idWeapon = globalWeapon.TYPE;

			if(character.CombatControl.CurrentTypeWeapon != idWeapon)
			{
				// The fists are no weapon: the slot is unequipped, combat control is cleared and
				// the aim target is removed.
				if(idWeapon == (int)WeaponsKinds.Fists)
				{
					character.Inventory.Slots.UnequipSlot(globalWeapon.Info.SlotType);

					character.CombatControl.CurrentTypeWeapon = idWeapon;
					
					character.CombatControl.ChangeCombat(null);

					if(character.IK != null)
					{
						character.IK.AimIK.AimTransform = null;
					}
				}
				else
				{
					// With no prefab for this type, nothing changes, including CurrentTypeWeapon.
					GameObject gunObj = StaticDataObjects.Weapons.GetPrefab(idWeapon);

					if(gunObj != null)
					{
						// A new instance is spawned each time the weapon type changes and put into
						// the weapon's slot.
						gunObj = GameObject.Instantiate(gunObj);
						character.Inventory.Weapons.Equip(globalWeapon.Info.SlotType,gunObj);

						IRangeWeapon realWeapon = gunObj.GetComponent<IRangeWeapon>();
						// The weapon is initialised before its aim target is read for IK and
						// before combat control switches to it.
						realWeapon.Initialize(character,globalWeapon);
						if(character.IK != null)
						{
							character.IK.AimIK.AimTransform = realWeapon.GetView.TargetAim;
						}

						character.CombatControl.CurrentTypeWeapon = idWeapon;

						character.CombatControl.ChangeCombat(GetCombatRangeControl(realWeapon,(WeaponsKinds)globalWeapon.TYPE));
					
						// Registers the override animations for this weapon kind, then applies
						// them.
						character.AW.AddOverrideAnim(CharacterWeaponData.I.GetWeaponAnimations((WeaponsKinds)globalWeapon.TYPE).Anims);
						character.AW.OverrideAnim();
					}
				}
			}
			else
			{
				character.Inventory.Slots.EquipSlot(globalWeapon.Info.SlotType);
			}
		}

		/// <summary>
		/// Builds a range combat state for the weapon. As a side effect it sets combat control's
		/// relax type to true for the G_17 and ShotShower kinds listed and to false for every other
		/// kind.
		/// </summary>
		private IState GetCombatRangeControl(IRangeWeapon weapon,WeaponsKinds kind)
		{
			var rangeCombat = new CharacterRangeCombat(character.CombatControl,weapon);
			
			switch(kind)
			{
				case WeaponsKinds.G_17:
				case WeaponsKinds.G_17_Laser:
				case WeaponsKinds.G_17_Muff:
				case WeaponsKinds.G_17_Laser_Muff:
				case WeaponsKinds.ShotShower:
				case WeaponsKinds.ShotShower_Muff:
					character.CombatControl.SetRelaxType(true);
					break;
				default:
					character.CombatControl.SetRelaxType(false);
					break;
			}

			return rangeCombat;
		}
	}
	
	/// <summary>
	/// Passes each new combat target to the AI as its rotation target.
	/// </summary>
	private class BindAIControlVsCombat : IBind
	{
		CharacterInfo character;
		public BindAIControlVsCombat(CharacterInfo chara)
		{
			character = chara;
		}

		public void Bind(bool state)
		{
			// When either subsystem is missing, Bind does nothing, for false as well as true.
			if(character.CombatControl == null || character.AI == null)
			{
				return;
			}

			character.CombatControl.ChangeTarget -= OnChangeTarget;

			if(state)
			{
				character.CombatControl.ChangeTarget += OnChangeTarget;
			}
		}

		private void OnChangeTarget(Transform targ)
		{
			character.AI.RotateTarget = targ;
		}
	}

	/// <summary>
	/// Turns the AI's navmesh agent check off while the character is in a vehicle and back on when
	/// it leaves.
	/// </summary>
	private class BindAIVSVehicleControl : IBind
	{
		CharacterInfo character;

		public BindAIVSVehicleControl(CharacterInfo chara)
		{
			character = chara;
		}

		private void OnInVehicle(VehicleInfo veh)
		{
			character.AI.ActiveCheckAgentOnNavmesh = false;
		}

		private void OnOutVehicle(VehicleInfo veh)
		{
			character.AI.ActiveCheckAgentOnNavmesh = true;
		}
		/// <summary>
		/// An explicit interface implementation, so it is only reachable through an IBind
		/// reference, as CharacterBindsElements uses.
		/// </summary>
		void IBind.Bind(bool state)
		{
			if(character == null || character.GetCarControl == null || character.AI == null)
			{
				return;
			}

			character.GetCarControl.InVehicle -= OnInVehicle;
			character.GetCarControl.OutVehicle -= OnOutVehicle;

			if(state)
			{
				character.GetCarControl.InVehicle += OnInVehicle;
				character.GetCarControl.OutVehicle += OnOutVehicle;
			}
		}
	}

	public TypeOwner GetTypeOwner
	{
		get
		{
			return TypeOwner.Character;
		}
	}

	/// <summary>
	/// Returns true when the transform's GameObject is this character's root or exactly one of its
	/// limb objects. Other children and null return false.
	/// </summary>
	public bool CheckIgnoreObject(Transform obj)
	{
		if(obj == null)
		{
			return false;
		}

		GameObject ign = obj.gameObject;

		if(ign == GO)
		{
			return true;
		}

		for(int i = 0; i < limbs.Length; i++)
		{
			if(limbs[i].GO == ign)
			{
				return true;
			}
		}

		return false;
	}

	public GameObject GameObj
	{
		get
		{
			return GO;
		}
	}

	public IOwner Owner
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// A public switch read by CanTakeEffects.
	/// </summary>
	public bool TakeEffects = true;

	public bool CanTakeEffects
	{
		get
		{
			return TakeEffects;
		}
	}

	public IDamageReceiver DamageReceiver
	{
		get
		{
			return LifeControl;
		}
	}

	/// <summary>
	/// A character supplies no physics-force, collision or melee receiver; these return null.
	/// </summary>
	public IPhysicsForceReceiver PhysicsForceReceiver
	{
		get
		{
			return null;
		}
	}

	public ICollisionReceiver CollisionReceiver
	{
		get
		{
			return null;
		}
	}

	public IEffectReceiver EffectReceiver
	{
		get
		{
			return CharacterEffectReceiver;
		}
	}

	public IMeleeHitReceiver MeleeHitReceiver
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Limbs forward their RangeHitReceiver query here, so a hit on any limb reaches
	/// SetRangeHitAbsorbLogicImpulse.
	/// </summary>
	public IRangeHitReceiver RangeHitReceiver
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Includes inactive children and gives each limb this object as its main receiver.
	/// </summary>
	private void GetLimbs()
	{
		limbs = GetComponentsInChildren<CharacterLimb>(true);

		for(int i = 0; i < limbs.Length; i++)
		{
			limbs[i].Init(this);
		}
	}

	/// <summary>
	/// Renderer.materials returns a new array, so the changed array must be assigned back. An id
	/// past the end leaves the array as it was, and it is still reassigned. Needs a MeshRenderer on
	/// this object.
	/// </summary>
	private void ChangeMaterial(int id,Material myMat)
	{
		MeshRenderer ren = GetComponent<MeshRenderer>();
		
		Material[] mats = ren.materials;

		if(id < mats.Length)
		{
			mats[id] = myMat;
		}

		ren.materials = mats;
	}

	/// <summary>
	/// Keeps every binding Start created, in creation order.
	/// </summary>
	private List<IBind> binds = new List<IBind>(10);
	
	/// <summary>
	/// Sets every limb of that type, so two limbs of one type both change. The limb setter turns
	/// negative values into 0.
	/// </summary>
	public void SetPercentDamageForLimb(TypeCharacterLimb limb,float percent)
	{
		for(int i = 0; i < limbs.Length; i++)
		{
			if(limbs[i].Limb == limb)
			{
				limbs[i].PercentDamage = percent; 
			}
		}
	}

	/// <summary>
	/// Zero or negative multipliers are ignored. For example, 0.5 turns the head default of 2 into
	/// 1.
	/// </summary>
	public void MultiPercentDamageForAllLimb(float multiPercent)
	{
		if(multiPercent <= 0)
		{
			return;
		}

		for(int i = 0; i < limbs.Length; i++)
		{
			limbs[i].PercentDamage *= multiPercent;
		}
	}

	/// <summary>
	/// If the collider hit is one of the limbs, the impulse is set to 0, the blood object moves to
	/// the hit point facing back along dir, and the method returns true. Otherwise impulse is left
	/// as it was and it returns false.
	/// </summary>
	public bool SetRangeHitAbsorbLogicImpulse(ref RaycastHit hit,ref Vector3 dir,ref float impulse)
	{
		GameObject go = hit.collider.gameObject;

		for(int i = limbs.Length - 1; i >= 0; i--)
		{
			if(limbs[i].GO == go)
			{
				impulse = 0;

				// Установка кровавой хрени.
				if(LifeControl && LifeControl.bloodGo)
				{
					// The Unity bool checks above skip this step when LifeControl or its blood
					// object is missing or destroyed.
					LifeControl.bloodGo.transform.position = hit.point;
					LifeControl.bloodGo.transform.rotation = Quaternion.LookRotation(-dir);
				}

				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The inventory provides the anchor transforms for slots.
	/// </summary>
	public IAnchor Anchor
	{
		get
		{
			return Inventory;
		}
	}

	void Awake()
	{
		if(!isInit)
		{
			Init();
		}
	}

	/// <summary>
	/// The bindings are made in Start because they need Inventory, which the inventory component
	/// sets during InitContainer called from Init.
	/// </summary>
	void Start()
	{
		CharacterBindsElements();
	}

	/// <summary>
	/// The lookups include inactive children. Each IContainerInit then gets this object;
	/// CharacterInventory, for example, builds its slots and weapon lists there.
	/// </summary>
	private void CharacterInitModule()
	{
		IK = GO.GetComponentInChildren<IKController>(true);
		AW = GO.GetComponentInChildren<AnimatorWrapper>(true);

		MoveControl = GO.GetComponentInChildren<ThirdPersonCharacter>(true);
		AI = GO.GetComponentInChildren<ImprovedAICharacterControl>(true);
		Character = GO.GetComponentInChildren<Character>(true);
		CombatControl = GO.GetComponentInChildren<CharacterCombat>(true);
		Inventory = GO.GetComponentInChildren<CharacterInventory>(true);
		CharacterEffectReceiver = GO.GetComponentInChildren<CharacterEffectReceiver>(true);
		NPC_AI = GO.GetComponentInChildren<NPC_HumanAI_Controller>(true);
		WeaponControl = GO.GetComponentInChildren<Weapon>(true);

		var containers = GO.GetComponentsInChildren<IContainerInit<CharacterInfo> >(true);

		for(int i = 0; i < containers.Length; i++)
		{
			containers[i].InitContainer(this);
		}
	}

	private void CharacterBindsElements()
	{
		if(BindInvVSCombat)
		{
			IBind bind = new BindInventoryVSCombat(this);
			bind.Bind(true);
			binds.Add(bind);
		}

		if(BindAIvsCombat)
		{
			IBind bind = new BindAIControlVsCombat(this);
			bind.Bind(true);
			binds.Add(bind);
		}

		if(m_BindAIvsVehicleControl)
		{
			IBind bind = new BindAIVSVehicleControl(this);
			bind.Bind(true);
			binds.Add(bind);
		}
	}

	/// <summary>
	/// The order matters: GetUnityComponents sets GO and Anim, which CharacterInitModule and the
	/// inventory container read, and limbs are registered before the containers run.
	/// </summary>
	public void Init()
	{
		GetUnityComponents();

		LifeControl = GetComponentInChildren<Healther>(true);
		DropOnDeath = GetComponentInChildren<DropOnEvents>(true);
		GetCarControl = GetComponentInChildren<VisualGetInCar>(true);

		GetLimbs();

		CharacterInitModule();

		isInit = true;
	}

	/// <summary>
	/// These components are taken from the root object only, not from its children.
	/// </summary>
	private void GetUnityComponents()
	{
		GO = gameObject;
		TF = GO.transform;

		RB = GO.GetComponent<Rigidbody>();
		Anim = GO.GetComponent<Animator>();
		CLD = GO.GetComponent<CapsuleCollider>();
	}
}
