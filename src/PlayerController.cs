using UnityEngine;
using System;
using Weapons;

/// <summary>
/// Контролллер для управления персонажем игрока
/// </summary>
public class PlayerController : MonoBehaviour {
    #region
    /// <summary>
    /// When set, Awake turns off Physics.autoSyncTransforms, so transform changes reach the physics
    /// scene only at the next simulation step or an explicit sync.
    /// </summary>
    [SerializeField] private bool TestPhysicsOffSync;
    #endregion

    [SerializeField] private SniperRifleControl SniperControl;
    public static PlayerController I;
    /// <summary>
    /// Управление здоровьем игрока
    /// </summary>
    public readonly HealthControl ControlHealth = new HealthControl();
    private MediatorDeath deathPlayer = new MediatorDeath();
    public readonly CurrencyControl ControlCurrency = new CurrencyControl();
    /// <summary>
    /// Класс, который управляет обороной оружия
    /// </summary>
    public readonly PlayerWeaponControl ControlWeapon = new PlayerWeaponControl();
    /// <summary>
    /// Управление одеждой
    /// </summary>
    public readonly ClothControl ControlCloth = new ClothControl();
    /// <summary>
    /// Класс, управляющий движением персонажа
    /// </summary>
    public readonly ThirdPersonUserControl MoveControl = new ThirdPersonUserControl();
    /// <summary>
    /// Класс, управляющий автомобилем, на котором сидит игрок
    /// </summary>
    public readonly VehicleUserMover VehicleControl = new VehicleUserMover();
    /// <summary>
    /// Цель, которую надо трекать
    /// </summary>
    public CharacterInfo PlayerTarget;

    /// <summary>
    /// Проверка, активен ли
    /// </summary>
    public static bool Can { get { return I != null && I.gameObject != null; } }
    /// <summary>
    /// Only the first instance becomes I. A later duplicate removes just this component and leaves
    /// its GameObject in place.
    /// </summary>
    private void Awake() {
        if (I != null) {
            Destroy(this);
            return;
        }
        I = this;
        if (TestPhysicsOffSync) {
            Physics.autoSyncTransforms = false;
        }
    }
    void OnDestroy() {
        // A duplicate removed in Awake leaves the live controller's events alone.
        if (I != this) { return; }
        GlobalEventInGame.SetDefault();
        // The static events outlive the scene, so this controller's handlers are taken off them.
        MoveControl.Release();
        Player.Active -= OnPlayerActive;
        UserInterfaceCallback.ClickButtonVeh -= OnClickSeatVehicle;
    }
    /// <summary>
    /// Start runs after every Awake in the scene, so singletons such as FreeLookCam.I are expected
    /// to exist here. SetUserControl comes after MoveControl.Init so it acts on an initialised
    /// mover.
    /// </summary>
    void Start() {
        ControlHealth.SetPlayerHealth(PlayerTarget.LifeControl);
        MoveControl.Init(PlayerTarget);
        // Falling, entering a vehicle and pressing the seat button all switch the sniper scope
        // off.
        if (PlayerTarget.MoveControl != null) { PlayerTarget.MoveControl.WasFall += OnFall; }
        if (PlayerTarget.GetCarControl != null) {
            VehicleControl.Init(PlayerTarget);
            PlayerTarget.GetCarControl.InVehicle += OnInCar;
        }
        ControlWeapon.Init(PlayerTarget);
        ControlCloth.Init(PlayerTarget);
        ControlCurrency.Init();
        SetUserControl();

        PlayerTarget.MultiPercentDamageForAllLimb(0.3f);
        Player.Active += OnPlayerActive;
        UserInterfaceCallback.ClickButtonVeh += OnClickSeatVehicle;
    }
    private void OnInCar(VehicleInfo _veh) {
        // A motorcycle raises the camera by 1 above the vehicle size and sets z to a fixed -2. For
        // example, a size of (1, 1.2, 2) gives (1, 2.2, -2).
        Vector3 vect_cam = _veh.DetailsVehicle.SizeVeh;
        if (_veh.VehicleType == CategoryVehicle.MOTORCYCLE) {
            vect_cam.y += 1;
            vect_cam.z = -2;
        }
        FreeLookCam.I.PositionCameraToCar(vect_cam);
        DisableSniper();
    }
    private void OnFall() {
        DisableSniper();
    }
    private void OnClickSeatVehicle() {
        DisableSniper();
    }
    private void DisableSniper() {
        if (SniperRifleControl.I != null) { SniperRifleControl.I.State = SniperControlState.Off; }
    }
    void OnPlayerActive(bool state) {
        if (state) {
            SetUserControl();
        }else {
            DeactiveMoveControl();
        }
    }

    /// <summary>
    /// Отключает контроллер игрока
    /// </summary>
    public void DeactiveMoveControl() {
        PlayerTarget.AI.Active(false);
        MoveControl.Active(false);
    }

    /// <summary>
    /// Устанавливает пользовательский контроллер
    /// </summary>
    public void SetUserControl() {
        MoveControl.SetUserControl();
    }
    /// <summary>
    /// Устаналивает АИ контроллер
    /// </summary>
    public void SetAIControl() {
        MoveControl.SetAIControl();
    }

    /// <summary>
    /// Включает работу контроллера
    /// </summary>
    private void OnEnable() {
        ControlHealth.Active(true);
        deathPlayer.Active(true);
    }
    /// <summary>
    /// Отключает работу контроллера
    /// </summary>
    void OnDisable() {
        ControlHealth.Active(false);
        deathPlayer.Active(false);
    }

    /// <summary>
    /// Update контроллера персонажа игрока
    /// </summary>
    private void Update() {
        MoveControl.ManualControl(MobileJoystick.I.MotionPoint, FreeLookCam.I.camTrans.rotation);
        ControlWeapon.ManualUpdate();
        if (SniperControl != null) {
            // Touch y is negated before it reaches the scope. Time comes from TimeManager, not
            // Time.
            SniperControl.ManualUpdate(-TouchPad.I.PublicMotionPoint.y, TimeManager.TimeDeltaTime);
        }
    }

    private void LookAimUpdate() {
        var directFromCam = FreeLookCam.I.camTrans.forward;
        var point = FreeLookCam.I.camTrans.position + directFromCam * 10;
    }
    /// <summary>
    /// Класс здоровья
    /// </summary>
    public class HealthControl {
        /// <summary>
        /// количество убийств за сессию
        /// </summary>
        public int CountDeathInSession = 0;
        /// <summary>
        /// Последний раз, когда умер
        /// </summary>
        public int LastTimeDeath = -1;
        /// <summary>
        /// Событие изменения цели
        /// </summary>
        public event Action<Healther> SwitchTarget;
        /// <summary>
        /// Событие изменения здоровья
        /// </summary>
        public event Action<int, int> ChangeHealth;
        /// <summary>
        /// Событие изменения ARMOR
        /// </summary>
        public event Action<int, int> ChangeArmor;
        /// <summary>
        /// Событие нанесенного урона
        /// </summary>
        public event Action<int> OnTakeDamage;

        /// <summary>
        /// Здоровье
        /// </summary>
        public int CurrentHealth { get { return Healther.HP; } set { Healther.HP = value; } }
        /// <summary>
        /// Кевлар
        /// </summary>
        public int CurrentArmor { get { return Healther.ARMOR; } set { Healther.ARMOR = value; } }
        /// <summary>
        /// Максимальное количество здоровья
        /// </summary>
        public int MaxHealth { get { return Healther.Health; } set { Healther.Health = value; } }
        /// <summary>
        /// Максимальное количество кевлара
        /// </summary>
        public int MaxArmor { get { return Healther.Armor; } set { Healther.Armor = value; } }
        /// <summary>
        /// Компонента здоровья
        /// </summary>
        public Healther Healther;
        private bool isActive;
        private bool isDeath;
        /// <summary>
        /// Установка компоненты здоровья объекту
        /// </summary>
        /// <param name="healther">Компонента здоровья</param>
        public void SetPlayerHealth(Healther healther) {
            // A null component is ignored and the previous Healther is kept.
            if (healther == null) { return; }
            // The handlers are taken off the old Healther before the reference is replaced, and
            // Active(true) below puts them on the new one.
            if (Healther != null) { SetEvents(false); isActive = false; }
            Healther = healther;
            Active(true);
            Set();
        }
        /// <summary>
        /// Настройка здоровья
        /// </summary>
        void Set() {
            // Health is refilled to the maximum on every assignment, while armour resumes from the
            // saved StaticData.PD.CurrentArmor.
            Healther.Health = PlayerData.MaxPlayerHealth;
            Healther.Armor = PlayerData.MaxPlayerArmor;
            Healther.HP = PlayerData.MaxPlayerHealth;
            Healther.ARMOR = StaticData.PD.CurrentArmor;
        }
        private void SetEvents(bool state) {
            if (state) {
                Healther.OnChangeArmor += OnChangeArmor;
                Healther.OnChangeHealth += OnChangeHealth;
                Healther.OnDeath += DeathPlayer;
                Healther.OnResurrection += PlayerRespawn;
                Healther.TakenDamage += OnTakenDamage;
            }else {
                Healther.OnChangeArmor -= OnChangeArmor;
                Healther.OnChangeHealth -= OnChangeHealth;
                Healther.OnDeath -= DeathPlayer;
                Healther.OnResurrection -= PlayerRespawn;
                Healther.TakenDamage -= OnTakenDamage;
            }
        }

        private void OnTakenDamage(object sender, DamageArgs args) {
            if (OnTakeDamage != null) {
                OnTakeDamage(args.InDmg);
            }
        }

        /// <summary>
        /// Включить работу контроллера
        /// </summary>
        /// <param name="state">Состояние (вкл/выкл)</param>
        public void Active(bool state) {
            // The guard keeps handlers from being added twice. Without a Healther the state stays
            // false, so a later Active(true) can still subscribe.
            if (state == isActive) {
                return;
            }
            if (Healther != null) {
                isActive = state;
                SetEvents(state);
            }else {
                isActive = false;
            }
        }
        void DeathPlayer(GameObject sender) {
            GlobalEventInGame.PlayerIsDeath();
        }
        void PlayerRespawn() {
           GlobalEventInGame.PlayerRespawn();
        }
        private void OnChangeHealth(int val, int max) {
            // The value is saved before listeners are notified, so a listener that reads
            // StaticData.PD sees the new value.
            StaticData.PD.CurrentHealth = val;
            if (ChangeHealth != null) {
                ChangeHealth(val, max);
            }
        }
        private void OnChangeArmor(int val, int max) {
            StaticData.PD.CurrentArmor = val;
            if (ChangeArmor != null) {
                ChangeArmor(val, max);
            }
        }
    }
    /// <summary>
    /// Класс смерти игрока
    /// </summary>
    public class MediatorDeath {
        private bool isActive;
        /// <summary>
        /// Включить работу контроллера
        /// </summary>
        /// <param name="state">Состояние (вкл/выкл)</param>
        public void Active(bool state) {
            if (isActive == state) {
                return;
            }
            // Repeated calls with the same state do nothing.
            isActive = state;
            FailMission(state);

        }
        /// <summary>
        /// Смена состояния смерти
        /// </summary>
        void Death() {
        }

        /// <summary>
        /// Активность цели
        /// </summary>
        /// <param name="state">Состояние (вкл/выкл)</param>
        void FailMission(bool state) {
        }
    }
    /// <summary>
    /// Класс валют
    /// </summary>
    public class CurrencyControl {
        public event Action<int> ChangeMoney;
        public event Action<int> ChangeGems;
        int _money;
        int _gems;
        private CharacterInfo character;
        public int Money { 
            get { return _money; } 
            // The stored value is read back from StaticData.PD, so _money always matches what was
            // saved. ChangeMoney fires even when the value has not changed.
            set { StaticData.PD.Money = value; _money = StaticData.PD.Money; if (ChangeMoney != null) { ChangeMoney(_money); } } }
        public int Gems { get { return _gems; } set { StaticData.PD.Gems = value; _gems = StaticData.PD.Gems; if (ChangeGems != null) { ChangeGems(_gems); } } }
        /// <summary>
        /// Re-reads the saved balances through the setters, so ChangeMoney and ChangeGems fire once
        /// at start-up.
        /// </summary>
        public void Init() {
            Money = StaticData.PD.Money;
            Gems = StaticData.PD.Gems;
        }
        void OnChangeInventory() {

        }
    }
#region Одежда
    /// <summary>
    /// Контроллер одежды
    /// </summary>
    public class ClothControl {
        private CharacterInfo character;
        /// <summary>
        /// Установить определенную одежду в слот
        /// </summary>
        /// <param name="kind">Идентификатор одежды</param>
        /// <param name="state">Одевать ли ее</param>
        public void SetInSlot(ClothKinds kind, bool state) {
            character.Inventory.Clothes.Dress(kind, state);
        }

        public void AddClothesAndSetInSlot(ClothKinds kind) {
            character.Inventory.Clothes.AddAndDress(kind);
        }

        public bool GetClothStatus(ClothKinds kind) {
            return character.Inventory.Clothes.GetClothStatus(kind);
        }
        public bool GetClothDressStatus(ClothKinds kind) {
            return character.Inventory.Clothes.GetClothDressStatus(kind);
        }

        /// <summary>
        /// Проверка одежды в слотах для их инициализации
        /// </summary>
        void CheckSlots() { 
            // Clothes maps a ClothKinds value to 1 for owned. It is read by index from 0 to
            // Count-1, so every kind below Count needs an entry.
            for (int i=0; i< StaticData.PD.Clothes.Count; i++) {
                int status = StaticData.PD.Clothes[i];
                if (status == 1) {
                    character.Inventory.Clothes.AddClothes((ClothKinds)i);
                }
            }
            // ClothesOnHero is indexed by slot and holds a cloth ID, or -1 for an empty slot.
            for (int i = 0; i < StaticData.PD.ClothesOnHero.Count; i++) {
                int ID = StaticData.PD.ClothesOnHero[i];
                if (ID > -1) {
                    character.Inventory.Clothes.Dress((ClothKinds)ID, true);
                }
            }
        }

        public void Init(CharacterInfo chara) {
            // Passing the same character again does nothing. Passing null only removes the old
            // handlers.
            if (chara == character) { return; }
            if (character != null){
                character.Inventory.Clothes.Change -= OnChange;
                character.Inventory.Clothes.AddCloth -= OnAddCloth;
            }
            character = chara;
            // Handlers are attached before CheckSlots, so any Change or AddCloth raised while
            // restoring is written back to StaticData.PD.
            if (character != null && character.Inventory != null && character.Inventory.Clothes != null) {
                character.Inventory.Clothes.Change += OnChange;
                character.Inventory.Clothes.AddCloth += OnAddCloth;
                CheckSlots();
            }
        }

        private void OnAddCloth(ClothKinds kind, bool state) {
            int key = (int)kind;
            if (StaticData.PD.Clothes.ContainsKey(key)) {
                // Stores 1 for owned and 0 for removed, and adds the key the first time a kind
                // appears.
                StaticData.PD.Clothes[key] = state ? 1 : 0;
            }else {
                StaticData.PD.Clothes.Add(key, state ? 1 : 0);
            }
        }

        private void OnChange(ClothInfo cloth, bool state) {
            // Taking a cloth off clears its slot to -1.
            StaticData.PD.ClothesOnHero[(int)cloth.SlotType] = state ? cloth.ID : -1;
        }
    }
    #endregion
}
