using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Text;
using UserMessages;

public class ControllerOfferEvents : MonoBehaviour
{
    #region Инит

    /// <summary>
    /// When this panel reports itself inactive, the pending hint timer is stopped. If the panel is
    /// unassigned, the timer runs until it fires ActionHint.
    /// </summary>
    [SerializeField]
    UIUserDialogMessage UIUserHintMessagePanel;

    /// <summary>
    /// These hold the callbacks of the params most recently passed to DefaultSettingMessage. The
    /// Init methods declare locals with the same names, so their assignments go to those locals and
    /// not to these fields.
    /// </summary>
    Action OnAccept;
    Action OnCancel;
    /// <summary>
    /// Set on player death or by SetBlock(true), and cleared on resurrection or by SetBlock(false).
    /// While it is set, both ShowOffer overloads return without showing anything.
    /// </summary>
    bool m_Block = false;

    [SerializeField]
    int CountAmmoForExtraHelp;

    /// <summary>
    /// Common cooldown between offers. It is restarted after each successful show and checked by
    /// the three-parameter ShowOffer unless that call ignores the timer.
    /// </summary>
    [SerializeField]
    Period m_TimeBetweenOffers;

    // количество показов предложений по обзорам
    static Dictionary<int, int> countShowOffers = null;

    /// <summary>
    /// These message types are passed to OffersBuilder for the health, armor, ammo and combined
    /// offers. The same values later act as keys for hiding or untracking those messages.
    /// </summary>
    [Tooltip("Пока не используется со здоровьем")]
    [SerializeField]
    TypeUserMessage m_MsgTypeChangeHealth;
    [SerializeField]
    TypeUserMessage m_MsgTypeChangeArmor;
    [SerializeField]
    TypeUserMessage m_MsgTypeChangeAmmo;
    [SerializeField]
    TypeUserMessage m_MsgTypeChangeHealthAndAmmo;

    /// <summary>
    /// Offers shown and not yet resolved. ShowOffer appends to this list, AllDeactiveLastOffers
    /// hides and clears it, and DeactiveLastOffers drops entries by message type without hiding
    /// them.
    /// </summary>
    List<OfferControl> m_LastActiveOffers = new List<OfferControl>(10);

    /// <summary>
    /// Показать предложение с конкретным уровнем показа
    /// </summary>
    /// <param name="type">Тип предложения</param>
    /// <param name="showType">Тип показа</param>
    /// <param name="force">Принудительно показать, даже если нет лимитов</param>
    /// <returns>удалось ли показать предложение</returns>
    public bool ShowOffer(TypeOffer type, ShowTypeOffer showType, bool force = false)
    {
        if (m_Block)
            return false;

        OfferControl[] offers;
        // The lookup uses the enum's int value. A type that was never registered falls through and
        // returns false.
        if (m_OffersDict.TryGetValue((int)type, out offers))
        {
            for (int i = 0; i < offers.Length; i++)
            {
                var offer = offers[i];
                // Only the first offer whose ShowType matches is tried. The method returns after
                // that offer whether or not it was shown.
                if (offer.ShowType == showType)
                {
                    // Previous offers are hidden only when this one passes its limits or is
                    // forced. offer.Show is still called either way, and its result decides
                    // success.
                    //если запрос предложения по лимитам можно показать
                    //или это принудительный вызов с игнорированием лимита
                    if (force || offer.CanShow)
                        AllDeactiveLastOffers();
                    var res = offer.Show(force);
                    // показать это предложение
                    if (res)
                    {
                        // m_OfferArgs is one shared object, so it always describes the latest
                        // offer shown. A callback from an earlier, unresolved offer therefore
                        // reports these values.
                        m_OfferArgs.Set(type, showType, offer.MessageType);
                        m_OfferArgs.Event = offer.Event;
                        m_OfferArgs.Description = offer.Description;
                        m_LastActiveOffers.Add(offer);
                        // The common cooldown restarts only after a successful show, so failed
                        // attempts don't delay later offers.
                        m_TimeBetweenOffers.Start();
                    }
                    return res;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Показать предложение
    /// ищет соответствующее предложение для определенного события
    /// сначала пытается показать с уровнем показа через отзыв
    /// если показать нельзя, то показываем через рекламу
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ignoreCommonTimer"></param>
    /// <param name="forceOffer"></param>
    public void ShowOffer(TypeOffer type, bool ignoreCommonTimer = false, bool forceOffer = false)
    {
        if (m_Block)
            return;

        // Forcing an offer also skips the common cooldown.
        if (forceOffer)
            ignoreCommonTimer = true;

        // проверка общего лимита на показ предложений
        if (!ignoreCommonTimer && !m_TimeBetweenOffers.CheckEnd())
            return;

        // Ad is the default. Review is chosen only for unforced calls that CheckRulesForReview
        // accepts, which for RepairTank depends on a session counter and a stored flag.
        ShowTypeOffer showType = ShowTypeOffer.Ad;
        if (!forceOffer)
        {
            if (CheckRulesForReview(type, GetCountShowOfferByReview(type)))
                showType = ShowTypeOffer.Review;
        }

        // A failed Review attempt is retried once as Ad with the same force flag. A failed Ad
        // attempt is not retried.
        if (!ShowOffer(type, showType, forceOffer))
        {
            if (showType != ShowTypeOffer.Ad)
            {
                showType = ShowTypeOffer.Ad;
                ShowOffer(type, showType, forceOffer);
            }
        }
    }

    /// <summary>
    /// Editor context-menu entry that requests the armor offer through the normal limits and
    /// cooldown.
    /// </summary>
    [ContextMenu("FFFF")]
    void ShowFillArmorOffer()
    {
        ShowOffer(TypeOffer.FillArmor);
    }
    #endregion

    #region Показать Пользовательское сообщение

    /// <summary>
    /// Raised by Show with the message type, after DefaultSettingMessage has handed the params to
    /// ManagerUserMessages.
    /// </summary>
    public event Action<TypeUserMessage> ShowMessage;

    /// <summary>
    /// This is the ShowMessage callback of the OfferShowModule instances built in the Init methods.
    /// It stores the button callbacks and, for Hint messages, starts a timer of ShowTime that runs
    /// ActionHint. The timer id is kept so the hint panel can stop it. The Hint branch requires the
    /// params to be UserHintMessageControllerParams.
    /// </summary>
    void DefaultSettingMessage(DefaultUserMessageParams prmts)
    {
        OnAccept = prmts.OnAccept;
        OnCancel = prmts.OnCancel;

        if (prmts.TypeMessage == TypeUserMessage.Hint)
            id_ActionHint = TimerController.StaticAddTimer(((UserHintMessageControllerParams)prmts).ShowTime, ActionHint, true);
        ManagerUserMessages.SetMessage(prmts);
        Show(prmts.TypeMessage);
    }
    void Show(TypeUserMessage typeMessage)
    {
        if (ShowMessage != null)
            ShowMessage(typeMessage);
    }
    /// <summary>
    /// Used by SetBlock to hide every message the manager currently shows.
    /// </summary>
    void HideAll()
    {
        ManagerUserMessages.HideAll();
    }

    /// <summary>
    /// The Init methods copy this value into the hint params when they build the offers. Changing
    /// it after Init has no effect on offers already built.
    /// </summary>
    [SerializeField]
    float m_TimeViewHint = 15f;
    void InitShowMessage()
    {
    }
    public void ChangeTypeMessage(TypeOffer type, TypeUserMessage typeMessage, ShowTypeOffer showType = ShowTypeOffer.Ad)
    {
    }

    /// <summary>
    /// Walks the list and hides the message type of each tracked offer, then empties it. ShowOffer
    /// calls this before showing an offer that passed its limits or was forced.
    /// </summary>
    void AllDeactiveLastOffers()
    {
        for (int i = m_LastActiveOffers.Count - 1; i >= 0; --i)
        {
            ManagerUserMessages.Hide(m_LastActiveOffers[i].MessageType);
        }
        m_LastActiveOffers.Clear();
    }

    /// <summary>
    /// Loops backwards so that RemoveAt doesn't skip the entry that shifts into the removed slot.
    /// Entries are only untracked here, not hidden.
    /// </summary>
    void DeactiveLastOffers(TypeUserMessage typeMessage)
    {
        for (int i = m_LastActiveOffers.Count - 1; i >= 0; --i)
        {
            if (m_LastActiveOffers[i].MessageType == typeMessage)
                m_LastActiveOffers.RemoveAt(i);
        }
    }
    #endregion

    #region события отправки на сервер статистики

    /// <summary>
    /// Shared builder reused by OnShowOffer, which clears it at the start of each call.
    /// </summary>
    static StringBuilder sb = new StringBuilder(100);
    /// <summary>
    /// Payload of ShowOfferEvent. The controller reuses a single instance, m_OfferArgs, for every
    /// offer.
    /// </summary>
    public class OfferArgs
    {
        /// <summary>
        /// These follow the OfferState order, Cancel = 0 and Accept = 1. OnShowOffer casts State
        /// back to OfferState when it logs.
        /// </summary>
        public const int Cancel = (int)OfferState.Cancel;
        public const int Accept = (int)OfferState.Accept;

        public TypeOffer Type;
        public ShowTypeOffer ShowType;
        public TypeUserMessage MessageType;
        public string Event;
        public string Description;
        public int State;

        public void Set(TypeOffer type, ShowTypeOffer showType, TypeUserMessage messageType)
        {
            Type = type;
            ShowType = showType;
            MessageType = messageType;
        }
    }

    enum OfferState
    {
        Cancel,
        Accept
    }

    /// <summary>
    /// Вызывается, когда происходит обработка статистических событий использования предложений
    /// </summary>
    public event Action<OfferArgs> ShowOfferEvent;

    /// <summary>
    /// A status of -1 is ignored. Type None marks that no offer is pending, so after the first
    /// report any further callback for the same offer is dropped until ShowOffer sets a new type.
    /// The offer's message type is then untracked.
    /// </summary>
    void EventSendMessage(int Status)
    {
        if (Status == -1 || m_OfferArgs.Type == TypeOffer.None)
            return;

        m_OfferArgs.State = Status;

        //обрабатываем статистику
        ShowOfferEvent?.Invoke(m_OfferArgs);

        // Only Type is reset. MessageType still holds the resolved offer's value for the
        // DeactiveLastOffers call below.
        m_OfferArgs.Type = TypeOffer.None;

        DeactiveLastOffers(m_OfferArgs.MessageType);
    }

    /// <summary>
    /// The result is reported first and act runs afterwards. In the Init methods act plays the ad
    /// and grants the reward, so the statistic is raised even when the ad fails.
    /// </summary>
    void OfferCallback(bool state, Action act = null)
    {
        EventSendMessage(state ? OfferArgs.Accept : OfferArgs.Cancel);
        if (act != null)
            act();
    }

    //типа лог о том какое событие и его результат
    void OnShowOffer(OfferArgs args)
    {
        // Two messages go out. For an armor offer, the first is "<Offer><FillArmor>". The second
        // continues the same builder with "<Ad><Cancel>", an optional event tag and the
        // description.
        sb.Remove(0, sb.Length);
        sb.Append("<Offer>").Append('<').Append(args.Type).Append('>');
        UserAnalytics.PushMessageSent(sb.ToString());

        sb.Append('<').Append(args.ShowType).Append('>').Append('<').Append((OfferState)args.State).Append('>');
        if (!string.IsNullOrEmpty(args.Event))
            sb.Append('<').Append(args.Event).Append('>');
        sb.Append(args.Description);
        UserAnalytics.PushMessageSent(sb.ToString());
    }
    #endregion

    #region Логика блокировки котроллера

    [ContextMenu("TestStars")]
    void TestStars()
    {
        // Sets the wanted level to the maximum, to reach the crime offer path from the context
        // menu.
        ControllerMiscPolice.I.Stars = ControllerMiscPolice.StarsCount;
    }
    /// <summary>
    /// Subscribed in Start, together with the resurrection handler that clears the block.
    /// </summary>
    private void OnDeath(GameObject obj)
    {
        m_Block = true;
    }
    private void OnRessurection()
    {
        m_Block = false;
    }
    #endregion
    
    #region OnButtonsStatus
    void OnButtonsStatus(TypeButton status)
    {
        switch (status)
        {
            case TypeButton.Accept:
                break;
            case TypeButton.Cancel:
            case TypeButton.Exit:
                break;
            default:
                break;
        }
    }
    #endregion

    #region Static

    /// <summary>
    /// Does nothing when there is no live instance. Hiding all current messages is the default.
    /// </summary>
    public static void Static_SetBlock(bool state, bool deactiveAllCurrent = true)
    {
        if(Can)
            I.SetBlock(state,deactiveAllCurrent);
    }
    /// <summary>
    /// Returns false when no live instance exists.
    /// </summary>
    public static bool IsBlock
    {
        get
        {
            return Can && I.m_Block;
        }
    }
    void SetBlock(bool state, bool deactiveAllCurrent)
    {
        m_Block = state;
        if (deactiveAllCurrent)
            HideAll();

    }

    /// <summary>
    /// Unity's overloaded equality treats a destroyed object as null, so a destroyed instance makes
    /// this false.
    /// </summary>
    public static bool Can
    {
        get
        {
            return I != null && I.gameObject != null;
        }
    }

    public static void StaticRegister(int key, OfferControl[] offers)
    {
        if (!Can)
            return;
        I.Register(key, offers);
    }

    /// <summary>
    /// Registering an existing key replaces its array, so the later registration wins.
    /// </summary>
    public void Register(int key, OfferControl[] offers)
    {
        if (!Can)
            return;

        if (m_OffersDict.ContainsKey(key))
            m_OffersDict[key] = offers;
        else
            m_OffersDict.Add(key, offers);
    }


    #endregion

    #region Начальная инициализация

    /// <summary>
    /// The review counters are static and created only while they are null. They therefore survive
    /// a new controller instance within one run, but start at zero on each application start. Keys
    /// run from 0 to the TypeOffer count minus one.
    /// </summary>
    void Init()
    {
        var count = Enum.GetValues(typeof(TypeOffer)).Length;

        if (countShowOffers == null)
        {
            countShowOffers = new Dictionary<int, int>(count);
            for (int i = 0; i < count; i++)
                countShowOffers.Add(i, 0);
        }
        // InitHints must run before InitParams, which builds hint params using m_TimeViewHint;
        // InitHints also sets id_ActionHint to NULL_ID.
        InitShowMessage();
        // Needs PlayerController.I and ControllerMiscPolice.I to be assigned by the time Start
        // runs.
        InitEvents();

        InitHints();

        InitParams();
    }

    void InitParams()
    {
        InitChangeHealth();

        InitChangeArmor();

        InitChangeAmmo();

        InitRepairVehicle();

        InitPoliceStars();

        InitChangeHpAndAmmo();
        InitGetTank();
    }

    void InitHints()
    {
        id_ActionHint = TimerController.NULL_ID;
        // When the panel turns inactive, its timer is stopped, so ActionHint doesn't fire for a
        // hint that is already closed.
        if (UIUserHintMessagePanel)
            UIUserHintMessagePanel.OnActive += (id, arg) =>
            {
                if (!arg)
                    id_ActionHint = TimerController.StaticStopTimer(id_ActionHint);
            };

        // Runs when the hint timer expires. It hides the hint, untracks it and marks that no timer
        // is pending.
        ActionHint = () =>
        {
            ManagerUserMessages.Hide(TypeUserMessage.Hint);
            DeactiveLastOffers(TypeUserMessage.Hint);
            id_ActionHint = TimerController.NULL_ID;
        };
    }

    void InitEvents()
    {
        PlayerController.I.PlayerTarget.LifeControl.OnChangeHealth += OnChangeHealth;
        PlayerController.I.PlayerTarget.LifeControl.OnChangeArmor += OnChangeArmorCommon;
        PlayerController.I.VehicleControl.InVeh += OnSeatVehicle;
        PlayerController.I.VehicleControl.OutVeh += OnOutVehicle;



        PlayerController.I.ControlWeapon.ChangeCurrentWeaponData += OnChangeCurrentWeaponData;

        ControllerMiscPolice.I.Change += OnChangePoliceMisc;
    }

    /// <summary>
    /// The callers grant a reward only when this callback receives true.
    /// </summary>
    void AdForReward(Action<bool> res)
    {
        AdGenerator.I.ShowAnyAD(true, 1, res);
    }

    void ActiveBonus(GiftType type)
    {
        BonusesController.Instance.ActiveBonusByID(type);
    }

    /// <summary>
    /// Passed as the AddLimited check of the ad-based offers. It is true when a rewarded video or
    /// an interstitial is loaded.
    /// </summary>
    bool CheckAd()
    {
        return Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial();
    }
    bool CheckPlayerInVehicle(int categoryVeh, int kind)
    {
        return CheckVehicle(PlayerController.I.VehicleControl.GetVehicle(), categoryVeh, kind);
    }
    /// <summary>
    /// A null vehicle gives false.
    /// </summary>
    bool CheckVehicle(VehicleInfo veh, int categoryVeh, int kind)
    {
        return veh != null && veh.CheckID(categoryVeh, kind);
    }
    bool VehicleIsTank(VehicleInfo veh)
    {
        return CheckVehicle(veh, (int)CategoryVehicle.CAR, (int)CarsKinds.Tank);
    }
    bool CheckBonus(GiftType type)
    {
        return BonusesController.Instance.CheckBonusByID(type);
    }
    bool PoliceStarsIsMax()
    {
        return PoliceStarsIsMax(ControllerMiscPolice.I.Stars);
    }
    /// <summary>
    /// Max means exactly StarsCount stars.
    /// </summary>
    bool PoliceStarsIsMax(int stars)
    {
        return stars == ControllerMiscPolice.StarsCount;
    }

    /// <summary>
    /// True while a hint timer is pending.
    /// </summary>
    bool isHint
    {
        get
        {
            return id_ActionHint != TimerController.NULL_ID;
        }
    }
    #endregion

    #region Здоровье
    [SerializeField]
    int ProcentHPForExtraHelp = 30;

    [SerializeField]
    float periodHP = 30;

    void OnActivationHealth()
    {
        BonusesController.Instance.AddHealth(false);
    }
    void InitChangeHealth()
    {
        // These locals shadow the fields of the same names. Accept reports the result, then plays
        // the ad and heals only on success.
        Action OnAccept = () => OfferCallback(true, () => AdForReward((arg) => { if (arg) OnActivationHealth(); }));
        Action OnCancel = () => OfferCallback(false);

        TypeOffer type = TypeOffer.FillHealth;

        Register((int)type, new OfferControl[] {

            new OffersBuilder(type, ShowTypeOffer.Ad, m_MsgTypeChangeHealth)
            .AddEventStrings("Мало хп", "Восстановление хп")
            .AddLimited(CheckAd)
            .AddPeriod(periodHP)
            .AddInfo(
                new OfferShowModule() { ShowMessage = DefaultSettingMessage }
                .Add(new UserHintMessageControllerParams()
                {
                    UIParams = new UserMessageUIParams()
                    {
                        isAccept = true,
                        main = StaticData.RUL ? "Пополнить" : "Refill",
                        accept = StaticData.RUL ? "+1" : "+1",
                        
                        mainSprite = SpriteData.I.Health
                    },
                    OnAccept = OnAccept,
                    OnCancel = OnCancel,
                    ShowTime = m_TimeViewHint
                })
                .Add(new UserDialogMessageParams()
                {
                    UIParams = new UserMessageUIParams()
                    {
                        isAccept = true,
                        main = StaticData.RUL ? "Мало здоровья" : "HP Low",
                        cancel = StaticData.RUL ? "Отмена" : "Cancel",
                        accept = StaticData.RUL ? " Восстановить" : " Full HP",
                        mainSprite = SpriteData.I.Health,
                        cancelSprite = null,
                        acceptSprite = SpriteData.I.AdVideoWatch
                    },
                    OnAccept = OnAccept,
                    OnCancel = OnCancel,
                })).Build()
        });
    }
    void OnChangeHealth(int cur, int max)
    {
        // Uses integer math. With max = 250, 250 * 30 / 100 = 75, so cur from 1 to 74 triggers the
        // offer, while cur = 0 does not. The combined health-and-ammo offer is also tried.
        if (cur > 0 && cur < max * (ProcentHPForExtraHelp) / 100)
        {
            ShowOffer(TypeOffer.FillHealth);
            OnChangeHpAndAmmo();
        }
    }
    #endregion

    #region Броня
    [SerializeField]
    int ProcentArmorForExtraHelp = 30;

    [SerializeField]
    float periodArmor = 30;
    void InitChangeArmor()
    {
        Action OnAccept = () => OfferCallback(true, () => AdForReward((arg) =>
        {
            if (arg)
                BonusesController.Instance.AddArmor(false);
        }));

        Action OnCancel = () => OfferCallback(false);

        TypeOffer type = TypeOffer.FillArmor;

        Register((int)type,new OfferControl[] {
            new OffersBuilder(type, ShowTypeOffer.Ad, m_MsgTypeChangeArmor)
            .AddEventStrings("Мало брони", "Восстановление брони")
            .AddLimited(CheckAd)
            .AddPeriod(periodArmor)
            .AddInfo(
            new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserHintMessageControllerParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    isAccept = true,
                    main = StaticData.RUL ? "Пополнить" : "Refill",
                    accept = StaticData.RUL ? "+1" : "+1",

                    mainSprite = SpriteData.I.Armor
                },
                OnAccept = OnAccept,
                OnCancel = OnCancel,
                ShowTime = m_TimeViewHint
            })
            .Add(new UserDialogMessageParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    isAccept = true,
                    main = StaticData.RUL ? "Мало брони" : "Armor Low",
                    cancel = StaticData.RUL ? "Отмена" : "Cancel",
                    accept = StaticData.RUL ? " Восстановить" : " Full Armor",
                    mainSprite = SpriteData.I.Armor,
                    cancelSprite = null,
                    acceptSprite = SpriteData.I.AdVideoWatch
                },
                OnAccept = OnAccept,
                OnCancel = OnCancel,
            })).Build()
        });
    }
    void OnChangeArmorCommon(int cur, int max)
    {
        // Same rule as for health. With max = 100 and 30 percent, cur from 1 to 29 triggers the
        // armor offer.
        if (cur > 0 && cur < max * (ProcentArmorForExtraHelp) / 100)
        {
            ShowOffer(TypeOffer.FillArmor, false, false);
        }
    }

    #endregion

    #region патроны 

    [SerializeField]
    float periodAmmo = 30;

    void InitChangeAmmo()
    {
        Action OnAccept = () => OfferCallback(true, () => AdForReward((arg) => { if (arg) OnActivationAmmo(); }));
        // Cancel resets the remembered weapon kind to Fists before reporting.
        Action OnCancel = () => { idWeaponFromAmmo = WeaponsKinds.Fists; OfferCallback(false); };

        TypeOffer type = TypeOffer.FillAmmo;
        Register((int)type, new OfferControl[] {
            
            new OffersBuilder(type, ShowTypeOffer.Ad, m_MsgTypeChangeAmmo)
            .AddEventStrings("Мало патронов", "Добавление патронов")
            .AddLimited(CheckAd)
            .AddPeriod(periodAmmo)
            .AddInfo(
             new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserHintMessageControllerParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    isAccept = true,
                    main = StaticData.RUL ? "Пополнить" : "Refill",

                    mainSprite = SpriteData.I.Ammo
                },
                OnAccept = OnAccept,
                OnCancel = OnCancel,
                ShowTime = m_TimeViewHint
            })
             .Add(new UserDialogMessageParams()
             {
                 UIParams = new UserMessageUIParams()
                 {
                     isAccept = true,
                     main = StaticData.RUL ? "Мало патронов" : "Ammo Low",
                     cancel = StaticData.RUL ? "Отмена" : "Cancel",

                     mainSprite = null,
                     acceptSprite = SpriteData.I.AdVideoWatch
                 },
                 OnAccept = OnAccept,
                 OnCancel = OnCancel,
             })).Build()
        });
    }
    void OnChangeCurrentWeaponData()
    {
        OnChangeAmmo(PlayerController.I.ControlWeapon.CurrentWeapon);
    }
    void OnActivationAmmo()
    {
        PlayerController.I.ControlWeapon.AddWeaponCages(idWeaponFromAmmo, 1);
    }

    /// <summary>
    /// True only for a non-null weapon whose CountAmmo is 0 or less. A null weapon counts as not
    /// empty.
    /// </summary>
    bool CheckCountAmmoIsZero(GlobalWeapon weapon)
    {
        return !(weapon == null || weapon.Ammo.CountAmmo > 0);
    }

    void OnChangeAmmo(GlobalWeapon weapon)
    {
        if (CheckCountAmmoIsZero(weapon))
        {
            // The weapon kind is remembered now because the reward comes later, after the ad.
            // OnActivationAmmo then adds one cage of this kind.
            idWeaponFromAmmo = PlayerController.I.ControlWeapon.CurrentTypeWeapon;
            ShowOffer(TypeOffer.FillAmmo, false, false);
            // Passing true makes OnChangeHpAndAmmo skip re-checking the ammo and test only health.
            OnChangeHpAndAmmo(true);
        }
    }

    #endregion

    #region Полиция

    [SerializeField]
    float periodPoliceStar = 30;
    void OnChangePoliceMisc(object sender, PoliceMiscEventArgs args)
    {
        // Only level changes are handled. Max stars while not in a tank start a 10-second wait.
        // Any other case cancels a pending wait.
        if (args.ChangeLevel)
            WaitForPoliceStars(PoliceStarsIsMax() && !CheckPlayerInVehicle((int)CategoryVehicle.CAR, (int)CarsKinds.Tank));
    }

    void InitPoliceStars()
    {
        Action OnAccept = () => OfferCallback(true, () => AdForReward((arg) =>
        {
            if (arg)
                ControllerMiscPolice.I.Stars = 0;
        }));
        Action OnCancel = () => OfferCallback(false);


        TypeOffer type = TypeOffer.RemoveCrimeLevel;

        Register((int)type,new OfferControl[]
        {
            new OffersBuilder(type, ShowTypeOffer.Ad, TypeUserMessage.Offer)
            .AddEventStrings(null, "Снятие копов")
            .AddLimited(CheckAd)
            .AddPeriod(periodPoliceStar)
            .AddInfo(
                new OfferShowModule() { ShowMessage = DefaultSettingMessage }
                .Add(new UserOfferMessageParams()
                {
                    UIParams = new UserOfferMessageUIParams()
                    { 
                        Type = type,
                        ShowType = ShowTypeOffer.Ad,
                        ButtonAcceptMessage = StaticData.RUL ? "Снять" : "Clear Crime"
                    },
                    OnAccept = OnAccept,
                    OnCancel = OnCancel
                })).Build()
        });
    }

    void WaitForPoliceStars(bool state)
    {
        if (state)
        {
            // The flag prevents a second coroutine from starting. The callback clears the flag
            // before it shows the offer.
            if (!m_StartWaitPoliceStars)
            {
                m_StartWaitPoliceStars = true;
                m_CoroutinePoliceStars = StartCoroutine(Wait(10, () =>
                {
                    m_StartWaitPoliceStars = false;
                    ShowOffer(TypeOffer.RemoveCrimeLevel, false, false);
                }));
            }
        }
        else
        {
            if (m_StartWaitPoliceStars)
            {
                m_StartWaitPoliceStars = false;
                // This calls the class's own StopCoroutine overload, which skips a null handle.
                StopCoroutine(m_CoroutinePoliceStars);
            }
        }
    }
    Coroutine m_CoroutinePoliceStars;
    bool m_StartWaitPoliceStars = false;
    #endregion

    #region Ремонт транспорта
    [SerializeField]
    float periodRepair = 30;
    [SerializeField]
    int countReviewForRepairTank = 1;
    /// <summary>
    /// The tank gets two variants registered together, an Ad one and a Review one, built with the
    /// same builder. The car offer reuses that builder as well.
    /// </summary>
    void InitRepairVehicle()
    {
        #region Tank
        TypeOffer type = TypeOffer.RepairTank;

        ShowTypeOffer showType = ShowTypeOffer.Ad;

        // On the ad path the tank is repaired to 50 percent of its maximum, and only when the ad
        // callback returns true.
        Action OnAcceptAd = () => OfferCallback(true, () => AdForReward((arg) =>
        {
            if (arg)
                OnActivationRepairVehicle(0.5f);
        }));
        


        Action OnCancel = () => OfferCallback(false);

        OffersBuilder builder = new OffersBuilder(type, showType, TypeUserMessage.Offer)
            .AddEventStrings("Танк горит", "Починка танка")
            .AddLimited(CheckAd)
            .AddPeriod(periodRepair)
            .
            AddInfo(new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserOfferMessageParams()
            {
                UIParams = new UserOfferMessageUIParams()
                {
                    Type = type,
                    ShowType = showType,
                    ButtonAcceptMessage = StaticData.RUL ? "Починить(50%)" : "Repair(50%)"

                },
                OnAccept = OnAcceptAd,
                OnCancel = OnCancel
            }));
        OfferControl offerController = builder.Build();

        showType = ShowTypeOffer.Review;

        // On the review path no ad is played. It repairs the tank fully, stores 1 under
        // "OfferByReview" plus "RepairTank", which makes RulesTank refuse Review from then on, and
        // opens an external page with Application.OpenURL.
        Action OnAcceptReview = () => OfferCallback(true, () =>
        {

            OnActivationRepairVehicle(1f);

            SetOfferByReview(TypeOffer.RepairTank.ToString(), 1);
            Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
        });
        // Cancelling raises the session counter. With countReviewForRepairTank = 1, one cancel
        // sends the later tank offers of this run to Ad.
        Action OnCancelReview = () =>
        {
            IncrementCountShowOfferByReview(TypeOffer.RepairTank);

            OfferCallback(false);
        };
        
        // Init resets the builder for the Review variant. This variant passes no limit check,
        // unlike the Ad variant's CheckAd.
        builder
            .Init(type, showType, TypeUserMessage.Offer)
            .AddEventStrings("Танк горит", "Починка танка")
            .AddLimited(null)
            .AddPeriod(periodRepair)
            .
            AddInfo(new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserOfferMessageParams()
            {
                UIParams = new UserOfferMessageUIParams()
                {
                    Type = type,
                    ShowType = showType,
                    ButtonAcceptMessage = StaticData.RUL ? "Починить(100%)" : "Repair(100%)"

                },
                OnAccept = OnAcceptReview,
                OnCancel = OnCancelReview
            }));
        OfferControl offerControllerReview = builder.Build();

        Register((int)type, new[] { offerController, offerControllerReview });
        #endregion

        #region Vehicle
        type = TypeOffer.RepairCar;

        Register((int)type, new OfferControl[]
        {
            builder.Init(type, ShowTypeOffer.Ad, TypeUserMessage.Offer)
            .AddEventStrings("Транспорт горит", "Починка транспорта")
            .AddLimited(CheckAd)
            .AddPeriod(periodRepair)
            .AddInfo(
            new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserOfferMessageParams()
            {
                UIParams = new UserOfferMessageUIParams()
                {
                    Type = type,
                    ShowType = ShowTypeOffer.Ad,
                    ButtonAcceptMessage = StaticData.RUL ? "Починить" : "Repair"
                },
                OnAccept = () => OfferCallback(true, () => AdForReward(
                    (arg) =>
                    {
                        // The car's ad path repairs fully, unlike the tank's 50 percent.
                        if (arg)
                            OnActivationRepairVehicle(1f);
                    })),

                OnCancel = OnCancel
            })).Build()
        });
        #endregion
    }

    /// <summary>
    /// Does nothing without a current vehicle. For a tank with MaxLifes = 1000 and procentRepair =
    /// 0.5, Repair receives 500. Other vehicles get the repairNow flag through their controller's
    /// input, and their life is then reset.
    /// </summary>
    void OnActivationRepairVehicle(float procentRepair)
    {
        if (curVeh == null)
            return;

        if (VehicleIsTank(curVeh))
            curVeh.LifeControl.Repair(curVeh.LifeControl.MaxLifes * procentRepair);
        else
        {
            var data = curVeh.linkToController.GetOutput();
            data.repairNow = true;
            curVeh.linkToController.SetInput(data);
            curVeh.LifeControl.SetDefault();
        }
    }

    /// <summary>
    /// The ground vehicle the player is in. OnSeatVehicle sets it and OnOutVehicle clears it.
    /// </summary>
    GroundVehicle curVeh;
    void OnSeatVehicle(VehicleInfo veh)
    {
        // очистка
        if (curVeh != null)
        {
            curVeh.LifeControl.NewChange -= OnChangeHealthVehicle;
            curVeh = null;
            WaitForRepair(false);
        }

        if (veh == null)
            return;

        // Vehicles that are not GroundVehicle aren't tracked, so they get no repair offers.
        GroundVehicle groundVehicle = veh as GroundVehicle;
        if (groundVehicle != null)
        {
            curVeh = groundVehicle;
            // отлов события изменения жизни
            groundVehicle.LifeControl.NewChange -= OnChangeHealthVehicle;
            // Removing the handler before adding it keeps a single subscription if the same
            // vehicle is entered again.
            groundVehicle.LifeControl.NewChange += OnChangeHealthVehicle;
            // если это танк
            if (VehicleIsTank(groundVehicle))
            {
                //остнановка корутины если находимся в танке
                WaitForPoliceStars(false);
            }
        }
    }
    void OnOutVehicle(VehicleInfo veh)
    {
        if (curVeh != null)
        {
            curVeh.LifeControl.NewChange -= OnChangeHealthVehicle;
            // A local reference is kept because curVeh is cleared first. For a destroyed vehicle
            // the method returns early and any pending repair wait is left to run, but
            // ShowVehicleRepair then finds curVeh null and shows nothing.
            var cur = curVeh;
            curVeh = null;
            // проверка корректности жизни и разрушения
            if (!cur.LifeControl.Lived)
                return;
            // For a living vehicle the repair wait is cancelled. Leaving a tank at max stars
            // offers crime removal at once, without the 10-second wait.
            WaitForRepair(false);

            // проверка уровня розыска
            if (VehicleIsTank(cur))
            {
                // пробуем предложить снять розыск
                if (PoliceStarsIsMax())
                    ShowOffer(TypeOffer.RemoveCrimeLevel, false, false);
            }
        }
    }
    
    bool CanShowOffer(TypeOffer type)
    {
        return true;
    }

    bool CanShowVehicleRepair()
    {
        return CanShowOffer(TypeOffer.RepairCar) || CanShowOffer(TypeOffer.RepairTank);
    }

    void ShowVehicleRepair()
    {
        if (curVeh == null)
            return;

        // Tanks go through RepairTank, which can choose Review. Other vehicles use RepairCar.
        ShowOffer(VehicleIsTank(curVeh) ? TypeOffer.RepairTank : TypeOffer.RepairCar);
    }

    /// <summary>
    /// Only CarLife senders count. A burning vehicle with health above 0 starts a 1.5-second wait
    /// for the repair offer, and any other change cancels a pending wait.
    /// </summary>
    void OnChangeHealthVehicle(MonoBehaviour sender, LifeArgs args)
    {
        CarLife lifes = sender as CarLife;
        if (lifes != null)
        {
            int health = (int)args.Health.Value;
            WaitForRepair(health > 0 && lifes.IsFire);
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so a paused time scale delays the callback.
    /// </summary>
    IEnumerator Wait(float timer, Action act)
    {
        yield return new WaitForSeconds(timer);
        if (act != null)
            act();
    }

    void WaitForRepair(bool state)
    {
        if (state)
        {
            if (!m_StartWaitRepair)
            {
                m_StartWaitRepair = true;
                m_CoroutineRepairVeh = StartCoroutine(Wait(1.5f, () =>
                {
                    m_StartWaitRepair = false;
                    ShowVehicleRepair();
                }));
            }
        }
        else
        {
            if (m_StartWaitRepair)
            {
                m_StartWaitRepair = false;
                StopCoroutine(m_CoroutineRepairVeh);
            }
        }
    }
    Coroutine m_CoroutineRepairVeh;
    bool m_StartWaitRepair = false;

    #endregion

    #region Health and Ammo

    [SerializeField]
    float periodHpAndAmmo = 30;

    void OnActiveHealthAndAmmo(bool state)
    {
        if (state)
        {
            OnActivationAmmo();
            OnActivationHealth();
        }
    }

    /// <summary>
    /// This threshold is a fixed 30 percent computed with a float. With maxHP = 250, (int)75 means
    /// hp from 1 to 74 qualifies. From the health path the current weapon must also be empty.
    /// </summary>
    void OnChangeHpAndAmmo(bool isAmmoCall = false)
    {
        bool state = false;
        int hp = Player.Info.LifeControl.HP,
            maxHP = Player.Info.LifeControl.Health;

        if(hp > 0 && hp < (int)(maxHP * 0.3f))
        {
            if (isAmmoCall)
                state = true;
            else if (CheckCountAmmoIsZero(PlayerController.I.ControlWeapon.CurrentWeapon))
            {
                idWeaponFromAmmo = PlayerController.I.ControlWeapon.CurrentTypeWeapon;
                state = true;
            }
        }

        // Passing true skips the common cooldown, but the offer's own limits and period still
        // apply.
        if (state)
            ShowOffer(TypeOffer.FillHpAndAmmo, true);
    }

    void InitChangeHpAndAmmo()
    {
        // Both rewards are granted only when the ad callback returns true, because
        // OnActiveHealthAndAmmo checks its argument.
        Action OnAccept = () => OfferCallback(true, () => AdForReward((arg) => OnActiveHealthAndAmmo(arg)));

        Action OnCancel = () => OfferCallback(false);

        TypeOffer type = TypeOffer.FillHpAndAmmo;

        Register((int)type, new OfferControl[] {

            new OffersBuilder(type, ShowTypeOffer.Ad, m_MsgTypeChangeHealthAndAmmo)
            .AddEventStrings("Мало хп и патронов", "Восстановление хп и пополнение патронов")
            .AddLimited(CheckAd)
            .AddPeriod(periodHpAndAmmo)
            .AddInfo(
            new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserHintMessageControllerParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    isAccept = true,

                    mainSprite = SpriteData.I.Health
                },
                OnAccept = OnAccept,
                OnCancel = OnCancel,
                ShowTime = m_TimeViewHint
            })
            .Add(new UserDialogMessageParams()
            {
                UIParams = new UserMessageUIParams()
                {
                    isAccept = true,
                    main = StaticData.RUL?"Восстановить здоровье и получить обойм(+1)":"Full Health and get cages(+1)",
                    cancel = StaticData.RUL ? "Отмена" : "Cancel",
                    accept = StaticData.RUL ? "Пополнить" : "Accept",

                    cancelSprite = null,
                    acceptSprite = SpriteData.I.AdVideoWatch
                },
                OnAccept = OnAccept,
                OnCancel = OnCancel,
            })).Build()
        });
    }
    #endregion

    #region Внедорожник
    [SerializeField]
    float periodGetTank = 30;

    void InitGetTank()
    {
        TypeOffer type = TypeOffer
            .GetTank;

        ShowTypeOffer showType = ShowTypeOffer.Ad;

        Action OnAcceptAd = () => OfferCallback(true, () => AdForReward((arg) =>
        {
            if (arg)
                BonusesController.Instance.AddTank();
        }));



        Action OnCancel = () => OfferCallback(false);

        // There is no CheckAd limit here, yet Accept still goes through AdForReward, so the tank
        // is granted only when the ad callback returns true.
        OfferControl offerController = new OffersBuilder(type, showType, TypeUserMessage.Offer)
            .AddEventStrings("Получить танк", "Получение танка")
            .AddLimited(null)
            .AddPeriod(periodGetTank)
            .
            AddInfo(new OfferShowModule() { ShowMessage = DefaultSettingMessage }
            .Add(new UserOfferMessageParams()
            {
                UIParams = new UserOfferMessageUIParams()
                {
                    Type = type,
                    ShowType = showType,
                    ButtonAcceptMessage = StaticData.RUL ? "Получить" : "Get"

                },
                OnAccept = OnAcceptAd,
                OnCancel = OnCancel
            }))
            .Build();

        Register((int)type, new[] { offerController });
    }

    #endregion

    #region Отзывы

    /// <summary>
    /// Only RepairTank has review rules. Every other type returns false and is shown as Ad.
    /// </summary>
    bool CheckRulesForReview(TypeOffer type, int count)
    {
        switch (type)
        {
            case TypeOffer.RepairTank:
                return RulesTank(count, GetOfferByReview(type.ToString(), 0));
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// With countReviewForRepairTank = 1: count 0 and used 0 allow Review. After one cancel, count
    /// is 1 and the result is false for the rest of the run. After an accept, used is 1 and the
    /// result stays false across runs.
    /// </summary>
    bool RulesTank(int count, int used)
    {
        return count < countReviewForRepairTank && used < 1;
    }

    void SetCountShowOfferByReview(TypeOffer type, int value)
    {
        countShowOffers[(int)type] = value;
    }
    int GetCountShowOfferByReview(TypeOffer type)
    {
        return countShowOffers[(int)type];
    }
    void IncrementCountShowOfferByReview(TypeOffer type)
    {
        countShowOffers[(int)type]++;
    }

    /// <summary>
    /// Stored in PlayerPrefs under "OfferByReview" plus the key, so the value persists between
    /// application runs.
    /// </summary>
    void SetOfferByReview(string key, int value)
    {
        PlayerPrefs.SetInt("OfferByReview" + key, value);
    }

    int GetOfferByReview(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt("OfferByReview" + key, defaultValue);
    }
    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Hides MonoBehaviour.StopCoroutine inside this class and skips null handles.
    /// </summary>
    void StopCoroutine(Coroutine cor)
    {
        if (cor != null)
        {
            base.StopCoroutine(cor);
            cor = null;
        }
    }
    /// <summary>
    /// Filled by Register and read by ShowOffer, keyed by the int value of TypeOffer.
    /// </summary>
    Dictionary<int, OfferControl[]> m_OffersDict = new Dictionary<int, OfferControl[]>(10);
    OfferArgs m_OfferArgs = new OfferArgs();
    public static ControllerOfferEvents I;
    /// <summary>
    /// The first instance becomes I. A later one destroys only this component, not its GameObject.
    /// </summary>
    void Awake()
    {
        if (I == null)
        {
            I = this;
        }
        else
        {
            Destroy(this);
            return;
        }
    }


    // Use this for initialization
    void Start()
    {
        // Init runs before the death and resurrection subscriptions. Subscribing OnShowOffer makes
        // every reported offer result go to UserAnalytics.
        Init();

        PlayerController.I.PlayerTarget.LifeControl.OnDeath += OnDeath;
        PlayerController.I.PlayerTarget.LifeControl.OnResurrection += OnRessurection;

        ShowOfferEvent += OnShowOffer;
    }
    #endregion
    #region разное
    /// <summary>
    /// Weapon kind rewarded by the ammo offers. It is set when the current weapon is found empty
    /// and reset to Fists when the ammo offer is cancelled.
    /// </summary>
    WeaponsKinds idWeaponFromAmmo;

    /// <summary>
    /// TimerController id of the pending hint timer, or NULL_ID when no timer is pending.
    /// </summary>
    private int id_ActionHint;

    private Action ActionHint;

    static Action<bool> lz;
    static Action<bool> ma;
    static Action<bool> mb;
    #endregion
}
