using System;
using UnityEngine;

/// <summary>
/// The character's combat: the held weapon type, the target, the input of the combat state that
/// runs, and the timed transition between weapon actions.
/// </summary>
public class CharacterCombat : MonoBehaviour
{
    /// <summary>
    /// Moves CurrentState to NextState when its time is up, or at once through Complete.
    /// </summary>
    public class CombatTransition
    {
        private readonly CharacterCombat combat;
        private float timer;
        private bool isActive;

        public CombatTransition(CharacterCombat combat)
        {
            this.combat = combat;
        }

        public void Start(float time)
        {
            timer = time;
            isActive = true;
            if (time <= 0f)
            {
                Complete();
            }
        }

        public void Cancel()
        {
            isActive = false;
            combat.NextState = combat.CurrentState;
        }

        public void Complete()
        {
            isActive = false;
            combat.CurrentState = combat.NextState;
        }

        public void Update(float dt)
        {
            if (!isActive)
            {
                return;
            }
            timer -= dt;
            if (timer <= 0f)
            {
                Complete();
            }
        }
    }

    public event Action ChangeWeapon;
    public event Action<Transform> ChangeTarget;

    [NonSerialized] public Animator Anim;
    public InputCharacterCombat InputData = new InputCharacterCombat();
    [NonSerialized] public CharacterWeaponCombat CurrentState;
    [NonSerialized] public CharacterWeaponCombat NextState;
    public CombatTransition Transition;
    [NonSerialized] public bool IsEquipWeapon;
    [NonSerialized] public int CurrentTypeWeapon;

    private IState combat;
    private Transform target;
    private Transform aimTarget;
    private GlobalWeapon defaultWeapon;

    /// <summary>
    /// Pistols and shotguns are held in a relaxed pose between shots.
    /// </summary>
    public bool RelaxType { get; private set; }

    /// <summary>
    /// The fists, which the inventory falls back to.
    /// </summary>
    public GlobalWeapon DefaultWeapon
    {
        get
        {
            if (defaultWeapon == null)
            {
                defaultWeapon = new GlobalWeapon(StaticDataObjects.Weapons.GetInfo((int)WeaponsKinds.Fists));
            }
            return defaultWeapon;
        }
    }

    public Transform Target
    {
        get { return target; }
        set
        {
            if (target == value)
            {
                return;
            }
            target = value;
            aimTarget = target != null ? target.FindAimTF("AimPoint") : null;
            if (ChangeTarget != null)
            {
                ChangeTarget(target);
            }
        }
    }

    /// <summary>
    /// The point of the target that is aimed at.
    /// </summary>
    public Transform AimTarget
    {
        get { return aimTarget; }
    }

    private void Awake()
    {
        Anim = GetComponent<Animator>();
        Transition = new CombatTransition(this);
    }

    private void Update()
    {
        Transition.Update(TimeManager.TimeDeltaTime);
        if (combat != null)
        {
            combat.Update();
        }
    }

    /// <summary>
    /// Ends the running combat state and starts the new one; null leaves none running.
    /// </summary>
    public void ChangeCombat(IState newCombat)
    {
        if (combat != null)
        {
            combat.Exit();
        }
        combat = newCombat;
        CurrentState = NextState = CharacterWeaponCombat.Relax;
        if (combat != null)
        {
            combat.Start();
        }
    }

    public void CallChangeWeapon()
    {
        if (ChangeWeapon != null)
        {
            ChangeWeapon();
        }
    }

    public void SetRelaxType(bool state)
    {
        RelaxType = state;
    }

    /// <summary>
    /// Puts the upper body back into the current action, after a fall has played over it.
    /// </summary>
    public void ResumeCombatAnimation()
    {
        Anim.CrossFadeInFixedTime(AnimHashes.CombatStates[(int)CurrentState], 0.25f, CommonCharacterInfo.UpLayer);
    }
}
