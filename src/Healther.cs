using System;
using UnityEngine;

/// <summary>
/// Health and armour of a character. Damage takes armour first, then health; at zero health the
/// character dies, and getting health back resurrects it.
/// </summary>
public class Healther : MonoBehaviour, IDamageReceiver
{
    /// <summary>
    /// Raised for every death; the sender is the Healther that died.
    /// </summary>
    public static event EventHandler<DamageArgs> GlobalDeath;

    /// <summary>
    /// Drops every listener of the static events; called when a game scene starts.
    /// </summary>
    public static void ResetGlobalEvents()
    {
        GlobalDeath = null;
    }

    [SerializeField] private int health = 100;
    [SerializeField] private int armor = 100;
    [SerializeField] private int startArmor;

    public GameObject bloodGo;

    /// <summary>
    /// Takes no damage at all.
    /// </summary>
    public bool isInvulnerable;

    /// <summary>
    /// Takes damage but keeps at least 1 health.
    /// </summary>
    public bool Immortal;

    public event EventHandler<DamageArgs> TakenDamage;
    public event Action<GameObject> OnDeath;
    public event Action OnResurrection;
    public event Action<int, int> OnChangeHealth;
    public event Action<int, int> OnChangeArmor;

    private int hp;
    private int armorPoints;
    private DamageArgs lastDamage;

    public bool isLived { get; set; }

    public bool CanDamage
    {
        get { return isLived && !isInvulnerable; }
    }

    public int Health
    {
        get { return health; }
        set { health = value; }
    }

    public int Armor
    {
        get { return armor; }
        set { armor = value; }
    }

    public int HP
    {
        get { return hp; }
        set
        {
            hp = Mathf.Clamp(value, 0, health);
            if (OnChangeHealth != null)
            {
                OnChangeHealth(hp, health);
            }
            if (isLived && hp == 0)
            {
                Death();
            }
            else if (!isLived && hp > 0)
            {
                isLived = true;
                if (OnResurrection != null)
                {
                    OnResurrection();
                }
            }
        }
    }

    public int ARMOR
    {
        get { return armorPoints; }
        set
        {
            armorPoints = Mathf.Clamp(value, 0, armor);
            if (OnChangeArmor != null)
            {
                OnChangeArmor(armorPoints, armor);
            }
        }
    }

    private void Awake()
    {
        hp = health;
        armorPoints = startArmor;
        isLived = true;
    }

    public void SetDamage(float dmg, bool ignoreArmor, GameObject source)
    {
        SetDamage(dmg, ignoreArmor, source, null);
    }

    public void SetDamage(float dmg, bool ignoreArmor, GameObject source, IOwner owner)
    {
        if (!CanDamage)
        {
            return;
        }
        int inDmg = Mathf.RoundToInt(dmg);
        int toHealth = inDmg;
        if (!ignoreArmor && armorPoints > 0)
        {
            int absorbed = Mathf.Min(armorPoints, toHealth);
            ARMOR = armorPoints - absorbed;
            toHealth -= absorbed;
        }
        lastDamage = new DamageArgs().SetDamage(inDmg, toHealth).Set(ignoreArmor, source, owner);
        if (TakenDamage != null)
        {
            TakenDamage(this, lastDamage);
        }
        int newHp = hp - toHealth;
        if (Immortal && newHp < 1)
        {
            newHp = 1;
        }
        if (newHp != hp)
        {
            HP = newHp;
        }
    }

    /// <summary>
    /// A negative value restores the maximum.
    /// </summary>
    public void Set_Health_Armor(int _health, int _armor)
    {
        HP = _health < 0 ? health : _health;
        ARMOR = _armor < 0 ? armor : _armor;
    }

    public void SetMaxHP()
    {
        HP = health;
    }

    public void SetMaxARMOR()
    {
        ARMOR = armor;
    }

    private void Death()
    {
        isLived = false;
        DamageArgs args = lastDamage ?? new DamageArgs();
        lastDamage = null;
        if (OnDeath != null)
        {
            OnDeath(gameObject);
        }
        if (GlobalDeath != null)
        {
            GlobalDeath(this, args);
        }
    }
}
