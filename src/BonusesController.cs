/*
 * Defines the bonus rewards and their cooldowns, and the controller that applies them. In Start,
 * BonusesController builds one BonusContainer per gift type and hands the set to UIBonusesPanel,
 * which binds a BonusPanel to each. Activating a container runs its reward method and then starts
 * its cooldown. Each reward method calls StartTimer, whose TimeCount coroutine advances every
 * running cooldown once per real-time second and stops when none is running. Progress and expiry
 * reach the panels through the container events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BonusContainer
{
    /// <summary>
    /// SetResetTime is chained after the callback only when one is given, so activation both
    /// applies the reward and starts the cooldown; without a callback, ActivateBonus does nothing.
    /// </summary>
    public BonusContainer(string name, GiftType type, BonusType bType, int watch = 1, int nums = 0, System.Action callback = null, int _timer = 0)
    {
        Name = name;
        Type = type;
        bonusType = bType;

        Numbers = nums;
        // Both start at 0 here; SetTime below sets the real values.
        mainTime = currentTime = 0;
        WatchCount = watch;

        if (callback != null)
        {
            BonusCallback += callback;
            BonusCallback += SetResetTime;
        }
        SetTime(_timer);
    }

    // Bonus Atributes
    public string Name;
    public int Numbers = 1;
    public int mainTime;
    public GiftType Type;
    public BonusType bonusType;
    public int WatchCount = 1;
    private bool isActive;

    // For Timer
    private int currentTime;
    public int CurrentTime
    {
        get { return currentTime; }
        set
        {
            // Because of the clamp, a cooldown of 0 ends on the first tick: clamp(1, 0, 0) is 0,
            // which already meets mainTime.
            currentTime = Mathf.Clamp(value, 0, mainTime);
            if (GetBothTimeEvent != null)
                GetBothTimeEvent(currentTime, mainTime);
            // On expiry the panels receive the final value twice: once before the time-out event
            // and once after the state is reset.
            if (currentTime >= mainTime)
            {
                if (TimeIsOutEvent != null)
                {
                    TimeIsOutEvent(bonusType);
                }

                isActive = false;
                currentTime = mainTime;

                if (GetBothTimeEvent != null)
                    GetBothTimeEvent(currentTime, mainTime);

            }

        }
    }

    public event System.Action<BonusType> TimeIsOutEvent;
    public event System.Action<int, int> GetBothTimeEvent;
    public event System.Action BonusCallback;
    public void ActivateBonus()
    {
        if (BonusCallback != null)        
            BonusCallback();
    }

    /// <summary>
    /// Marks the cooldown as running from 0; the next coroutine tick advances it.
    /// </summary>
    private void SetResetTime()
    {
        isActive = true;
        currentTime = 0;
    }

    /// <summary>
    /// Returns true while a cooldown is running.
    /// </summary>
    public bool CheckAvailable() { return isActive; }

    public void SetTime(int time)
    {
        // An InMoment bonus always counts from 0; other kinds start at the given time.
        if (bonusType == BonusType.InMoment)        
            currentTime = 0;
        else
            currentTime = time; 

        mainTime = time;
    }

    /// <summary>
    /// Advances a running cooldown by one and returns true; TimeCount uses this result to decide
    /// whether to keep ticking.
    /// </summary>
    public bool CheckState()
    {
        if(isActive)
        {
            CurrentTime++;
            return true;
        }
        return false;
    }
}

public class UniqueBonus
{
    public GameObject BonusObject;

    public event UnityEngine.Events.UnityAction<BonusType> EndBonusEvent;

    public UniqueBonus(GameObject obj)
    {
        BonusObject = obj;
    }

    public UniqueBonus(GameObject obj,UnityEngine.Events.UnityAction<BonusType> callback)
    {
        BonusObject = obj;
        if (callback != null)
        {
            // Assignment replaces any existing handler rather than adding to it.
            EndBonusEvent = callback;
        }
    }

    /// <summary>
    /// Always reports BonusType.ByTime to subscribers.
    /// </summary>
    public void EndBonusActivate()
    {
        if (EndBonusEvent != null)
        {
            EndBonusEvent(BonusType.ByTime);
        }
    }

}

public class BonusesController : MonoBehaviour {
    public static BonusesController Instance;

    public UIBonusesPanel UIPanel;
    public HintPanel HintForBonuses;
    public UIPointerDownUpElements PlusButton;
    Coroutine timeCoroutine;

    private Dictionary<int, BonusContainer> bonusesList = new Dictionary<int, BonusContainer>();
    /// <summary>
    /// Holds at most one spawned object per gift type, so it can be found and removed later.
    /// </summary>
    private Dictionary<GiftType, UniqueBonus> CreatedBonusesDict = new Dictionary<GiftType, UniqueBonus>();

    bool russian;
    /// <summary>
    /// Reused for every cop-star event; Callback is reset around each raise.
    /// </summary>
    BonusPickup.BonusPickArgs args = new BonusPickup.BonusPickArgs();
    YieldInstruction yi = new WaitForEndOfFrame();
    bool localState;
    
    public void BlockBonusPanelByGiftType(GiftType gift, bool state = true)
    {
        if (UIPanel)
        {
            UIPanel.BlockBonusPanelByGiftType(gift, state);
        }
    }

    public void Active(bool state)
    {
        localState = state;
    }

    void Awake()
    {
        Instance = this;
        if (PlusButton != null)
        {
            PlusButton.Callback += OnClickPlusButton;
        }
    }

    void Start()
    {
        russian = StaticData.RUL;
        InitBonuses();
        // The order matters: SetBonuses does nothing while the dictionary is still empty.
        SetBonuses();
    }

    void OnEnable()
    {
        // A cooldown stopped by OnDisable goes on counting.
        StartTimer();
    }

    void OnDisable()
    {
        if (timeCoroutine != null)
        {
            // Cleared so that StartTimer in OnEnable creates a new coroutine.
            StopCoroutine(timeCoroutine);
            timeCoroutine = null;
        }
    }

    public static event System.Action WasUseBonus;
    void SendEvent()
    {
        if (WasUseBonus!=null)
        {
            WasUseBonus();
        }
    }
    void InnerAddArmor()
    {
        // Above 50, an armor kit is added instead; at 50 or below, armor is filled to maximum.
        bool isMaxArmor = Player.Info.LifeControl.ARMOR > 50;
        AddArmor(isMaxArmor);

        StartTimer();
        
        if (isMaxArmor)
        {
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ +1 ARMOR KIT }");
        }
        else
        {
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ ARMOR<50: FULL ARMOR }");
        }
    }
    
    void InnerAddHP()
    {
        // Same rule as armor: HP above 50 gives a kit, and 50 or below gives a full heal.
        bool isMaxHP = Player.Info.LifeControl.HP > 50;
        AddHealth(isMaxHP);
        
        StartTimer();

        if (isMaxHP)
        {
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ +1 MEDICAL KIT }");
        }
        else
        {
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ HP<50: FULL HEAL }");
        }
    }

    void InitBonuses()
    {
        BonusContainer bon;

        bon = new BonusContainer( StaticData.RUL ? "АПТЕЧКА" : "FIRST AID",
            GiftType.HEALTH,
            BonusType.InMoment,
            1,
            1,
            () =>
            {
                InnerAddHP();
                SendEvent();
            },
            0);
        // Keys are the int values of GiftType; Add throws on a repeated key, so InitBonuses must
        // run only once.
        bonusesList.Add((int)GiftType.HEALTH, bon);

        bon = new BonusContainer(
            StaticData.RUL ? "БРОНЯ" : "ARMOR",
            GiftType.ARMOR,
            BonusType.InMoment,
            1, 1, () =>
            {
                InnerAddArmor();
                SendEvent();
            }, 0);
        bonusesList.Add((int)GiftType.ARMOR, bon);

        bon = new BonusContainer(
            StaticData.RUL ? "РОЗЫСК" : "PURSUIT",
            GiftType.COP_STARS,
            BonusType.InMoment,
            1, -5, () =>
            {
                DecreaseCopStars();
                SendEvent();
            }, 0);
        bonusesList.Add((int)GiftType.COP_STARS, bon);

        bon = new BonusContainer(
            StaticData.RUL ? "ПАТРОНЫ" : "AMMO",
            GiftType.AMMO,
            BonusType.InMoment,
            1, 0, () =>
            {
                AddAmmo();
                SendEvent();
            }, 0);
        bonusesList.Add((int)GiftType.AMMO, bon);

        bon = new BonusContainer(
            StaticData.RUL ? "ДЕНЬГИ" : "MONEY",
            GiftType.MONEY,
            BonusType.InMoment,
            1, 5000, () =>
            {
                AddMoney();
                SendEvent();
            }, 0);
        bonusesList.Add((int)GiftType.MONEY, bon);
        
        bon = new BonusContainer(
            StaticData.RUL ? "<size=20>ВЫЗВАТЬ</size>\nТАНК" : "<size=20>SUMMON</size>\nTANK",
            GiftType.TANK,
            BonusType.InMoment,
            2, 0, () =>
            {
                AddTank();
                SendEvent();
            }, 0);
        // Gives the tank a 15-second cooldown, since for an InMoment bonus the count starts at 0
        // and mainTime becomes 15. It also needs two finished ads.
        bon.SetTime(15);
        bonusesList.Add((int)GiftType.TANK, bon);
    }
    
    void OnClickPlusButton(int id, bool status)
    {
        // Only a call with status false opens the panel.
        if(status)
            return;
        UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Click BonusPanel } ");
        UIPanel.Active(true);
        // Buttons of bonuses with no running cooldown are refreshed by current ad availability.
        UIPanel.CheckBonuses(bonusesList);
    }

    bool ViewAds()
    {

        return true;
    }

    void StartTimer()
    {
        // The null check keeps only one TimeCount running; TimeCount clears the field when it
        // ends.
        if (timeCoroutine == null)
            timeCoroutine = StartCoroutine(TimeCount());
    }

    public void AddHealth(bool IsKit = false)
    {
        if (IsKit)
            PackagesControl.I.AddPackage(TypePackage.FirstAid, 1);
        else
            Player.Info.LifeControl.SetMaxHP();
    }

    public void AddArmor(bool IsKit = false)
    {
        if (IsKit)
            PackagesControl.I.AddPackage(TypePackage.Armor, 1);
        else
            Player.Info.LifeControl.SetMaxARMOR();
    }

    /// <summary>
    /// Initialised with an empty handler, so it can be raised without a null check.
    /// </summary>
    public static event System.EventHandler<BonusPickup.BonusPickArgs> UseCopBonus = delegate { };

    public void DecreaseCopStars() // -5 Звезд копам
    {
        // Handlers set Callback to true to report that stars were removed; it is cleared first so
        // a stale value is not logged.
        args.Callback = false;

        UseCopBonus(this, args);

        if (args.Callback)
            UserAnalytics.PushMessageSent("BONUS_EVENTS:{ - Police Stars }");
        args.Callback =false;

        StartTimer();
    }

    public void AddAmmo()  // Патроны ко всем видам оружия
    {

        PlayerController.I.ControlWeapon.AddWeaponAllCages(1);
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ + ammo all weapons }");
        StartTimer();
    }

    public void AddMoney() // +5,000 к деньгам
    {

        PlayerController.I.ControlCurrency.Money += 5000;
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ + MONEY }");
        StartTimer();
    }

    public void AddTank() // Танк в помощь
    {
        MiniKostilMissionController.SetIsTank();
        // Spawns the tank 10 units ahead of the player and 2 units up, with the player's rotation.
        VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.CAR, (int)CarsKinds.Tank, Player.Info.TF.position + Player.Info.TF.forward * 10 + Vector3.up * 2, Player.Info.TF.rotation);
        StartTimer();
        UserAnalytics.PushMessageSent("BONUS_EVENTS:{ Получен танк }");
    }

    public void TakeUniqueCar()
    {
        // While the car exists, a further call spawns nothing; a null from CreateCar is not
        // recorded.
        if (!CreatedBonusesDict.ContainsKey(GiftType.UNIQUE_CAR))
        {
            GameObject car = CarShopController.Instance.CreateCar(CarsKinds.Dominator, Player.Info.TF.position + Player.Info.TF.forward * 10 + Vector3.up * 2, Player.Info.TF.rotation);

            if (car != null)
                CreatedBonusesDict.Add(GiftType.UNIQUE_CAR, new UniqueBonus(car));
        }

        StartTimer(); 
        ViewAds();
    }

    void DestroyUniqueCar(BonusType type)
    {
        UniqueBonus bonus;
        if (CreatedBonusesDict.TryGetValue(GiftType.UNIQUE_CAR, out bonus))
        {            
            // If the player is controlling this car, they are taken out of it first.
            if (Player.CurrentObjectPlayerControl == bonus.BonusObject.transform)
            {
                PlayerController.I.VehicleControl.GetOutOfVehicle();
            }
            // The car is frozen, lifted 100 units and destroyed 3 seconds later; its entry is
            // removed so TakeUniqueCar can spawn another.
            bonus.BonusObject.GetComponent<Rigidbody>().isKinematic = true;
            bonus.BonusObject.transform.position += Vector3.up * 100;
            Destroy(bonus.BonusObject, 3f);
            CreatedBonusesDict.Remove(GiftType.UNIQUE_CAR);
        }
    }
    
    public void TakeUniqueWeapon()
    {
        StartTimer();
        ViewAds();
    }

    public void TakeHulkGloves() // Кулаки Халка
    {
        StartTimer();
        ViewAds();
    }

    public void SetBonuses()
    {
        
        if (UIPanel && bonusesList.Count > 0)
        {
            UIPanel.SetAllBonuses(bonusesList);
        }
    }    

    /// <summary>
    /// Applies the reward and starts the cooldown with no ad; unknown gift types are ignored.
    /// </summary>
    public void ActiveBonusByID(GiftType gift)
    {
       BonusContainer cont;
       if(bonusesList.TryGetValue((int)gift, out cont))
       {
           cont.ActivateBonus();
       }
    }

    public bool CheckBonusByID(GiftType gift)    
    {
        BonusContainer cont;
        // True only for a known gift whose cooldown is running.
        return bonusesList.TryGetValue((int)gift, out cont) && cont.CheckAvailable();
    }

    IEnumerator TimeCount()
    {
        // Real time is used, so ticks continue while Time.timeScale is 0.
        float nextTick = Time.realtimeSinceStartup + 1f;
        int activeBonuses = 0;

        while (true)
        {
            yield return yi;
            if (nextTick <= Time.realtimeSinceStartup)
            {
                activeBonuses = 0;
                foreach (BonusContainer bon in bonusesList.Values)
                {
                    // Counts the bonuses running at the start of this tick, so one that expires
                    // now keeps the loop alive for one more tick.
                    if (bon.CheckState())
                        activeBonuses++;
                }
                nextTick = Time.realtimeSinceStartup + 1f;
                if (activeBonuses == 0)
                    break;
            }
        }
        // Cleared so that the next StartTimer can start a new loop.
        timeCoroutine = null;
    }
}
