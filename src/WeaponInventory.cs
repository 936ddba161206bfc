/*
 * Keeps a character's weapons, grouped into families by subtype in a WeaponFamilies collection,
 * plus a current weapon and a default weapon. Adding a weapon subscribes OnChangeWeaponData to its
 * Change event. Only the current weapon carries OnChangeCurrentWeapon, and that handler moves each
 * time the current weapon switches. The slot methods work on the right-hand and left-hand slots.
 * The constructor needs non-null slots. InitForKostils must supply the character before any switch
 * that finds no default weapon, because the default is then read from the character's
 * CombatControl.
 */
using UnityEngine;
using System;

public class WeaponInventory
    {
        /// <summary>
        /// Raised from any added weapon's Change event through OnChangeWeaponData.
        /// </summary>
        public event Action<GlobalWeapon> ChangeWeaponData;
        /// <summary>
        /// Raised when the current weapon's own Change fires; the weapon is not passed on.
        /// </summary>
        public event Action ChangeCurrentWeaponData;
        /// <summary>
        /// Raised after SetCurrentWeapon switches the current weapon.
        /// </summary>
        public event Action ChangeCurrentWeapon;
        /// <summary>
        /// Raised by ChooseWeaponInFamily with the weapon of the chosen kind.
        /// </summary>
        public event Action<GlobalWeapon> ChangeChosenWeapon;
        public event Action<GlobalWeapon> ChangeWeaponSkin;
        /// <summary>
        /// Raised after a weapon is added or removed.
        /// </summary>
        public event Action<WeaponInventory> Change;        
    
        CharacterSlots slots;
        WeaponFamilies Weapons = new WeaponFamilies(5);
        CharacterInfo character;
        CharacterAnchors anchors;

        GlobalWeapon currentWeapon;
        GlobalWeapon defaultWeapon;

        /// <summary>
        /// Hand slots that UnequipAll and RemoveSlots clear and that Equip empties first.
        /// </summary>
        int defSlot1 = (int)ClothesSlotType.RIGHTHAND;
        int defSlot2 = (int)ClothesSlotType.LEFTHAND;

        public int CurrentTypeWeapon {
            get {
                // -1 means there is no current weapon.
                return currentWeapon == null ? -1 : currentWeapon.TYPE;
            }
        }
        
        public int CurrentSubTypeWeapon {
            get {
                return currentWeapon == null ? -1 : currentWeapon.SUBTYPE;
            }
        }
        
        public GlobalWeapon CurrentWeapon {
            get {
                return currentWeapon;
            }
        }

        public GlobalWeapon DefaultWeapon
        {
            get
            {
                return defaultWeapon;
            }
            set
            {
                // Null is ignored. With no current weapon yet, the value becomes both default and
                // current, with its change handler, and the type check below then returns.
                if(value == null) {
                    return;
                }
                if(currentWeapon == null) {
                    currentWeapon = defaultWeapon = value;
                    currentWeapon.Change += OnChangeCurrentWeapon;
                }
                    
                // Example: default and current are both of type 1. Setting a default of type 2
                // changes the default, then SetCurrentWeapon(2) matches the new default and makes
                // it current. If the current weapon had another type, it stays.
                var newType = value.TYPE;
                if(newType == defaultWeapon.TYPE) {
                    return;
                }
                var oldType = defaultWeapon.TYPE;
                defaultWeapon = value;
                if(oldType == currentWeapon.TYPE) {
                    SetCurrentWeapon((WeaponsKinds)defaultWeapon.TYPE);
                }
                    

            }
        }

        /// <summary>
        /// Stores the character whose CombatControl.DefaultWeapon fills an empty default in both
        /// SetCurrentWeapon overloads.
        /// </summary>
        public void InitForKostils(CharacterInfo chara)
        {
            this.character = chara;
        }

        public WeaponInventory(CharacterSlots slots)
        {
            Init(slots);
        }

        /// <summary>
        /// A null slots argument throws at once, so slots is never left null.
        /// </summary>
        public void Init(CharacterSlots curSlots)
        {
            if(curSlots == null) {
                throw new NullReferenceException();
            }
            slots = curSlots;
        }

        public GlobalWeapon GetWeapon(WeaponsKinds kind)
        {
            return Weapons.GetObjectByType((int)kind);
        }

        public GlobalWeapon GetCurrentChooseWeaponInFamily(WeaponsSubTypes subtype)
        {
            return Weapons.GetChosenWeapon((int)subtype);
        }
        
        /// <summary>
        /// Writes each family's chosen weapon first, then the default weapon right after them, so
        /// the array needs one spare place. Example: two families fill weapons[0] and weapons[1],
        /// the default goes to weapons[2], and 3 is returned. A null default is written as null.
        /// </summary>
        public int GetChoosedInFamilies(ref GlobalWeapon[] weapons)
        {
            var count = Weapons.GetCurrentChoosedInFamilies(ref weapons);
            weapons[count++] = defaultWeapon;
            return count;
        }
        
        public bool CheckChosenInFamily(WeaponsSubTypes subtype)
        {
            var intSubType = (int)subtype;
            // defaultWeapon must be set here, as it is read without a null check.
            return Weapons.CheckCurrentChosenSubtype(intSubType) || defaultWeapon.Info.Type == intSubType;
        }
        
        public bool CheckChosenInFamily(WeaponsKinds Kind)
        {
            var intKind = (int)Kind;
            int subtype;
            // && binds tighter than ||, so a default weapon whose Info.ID equals the kind gives
            // true even when the kind has no subtype. The family check counts only when
            // SubtypeByType succeeds.
            var checkType = StaticDataObjects.Weapons.SubtypeByType(intKind, out subtype);
            return checkType && Weapons.CheckCurrentChosenSubtype(subtype) || defaultWeapon.Info.ID == intKind;
        }

        public bool Check(WeaponsKinds kind)
        {
            return Weapons.CheckByType((int)kind);
        }
        
        public int GetAll(ref GlobalWeapon[] weapons)
        {
            return Weapons.GetAllWeapons(ref weapons);
        }
        
        public int GetAllWeaponInFamily(WeaponsSubTypes subtype, ref GlobalWeapon[] weapons)
        {
            return Weapons.GetAllWeaponsInFamily((int)subtype, ref weapons);
        }
        
        public bool ChangeSkin(WeaponsKinds kind, int skin)
        {
            // Negative skins and kinds not in the inventory return false; the skin is written
            // straight to the weapon.
            if(skin < 0) {
                return false;
            }
            var weapon = Weapons.GetObjectByType((int)kind);
            if(weapon != null) {
                weapon.SkinID = skin;
                return true;
            }
            return false;
        }
        
        public bool TryAddWeapon(WeaponsKinds kind, out GlobalWeapon weapon)
        {
            int intKind = (int)kind;
            int actualCount = Weapons.Count;
            // Count is read before adding; if it was 0, the new kind is also made the chosen one
            // in its family.
            if(Weapons.AddObjectByType(intKind)) {
                if(actualCount == 0) {
                    Weapons.SetCurrentChosenSubtypeByType(intKind);
                }
                weapon = Weapons.GetObjectByType(intKind);
                // Subscribed here and removed again in TryRemoveWeapon.
                weapon.Change += OnChangeWeaponData;
                if(Change != null) {
                    Change(this);
                }
                return true;
            }
            weapon = null;
            return false;
        }

        public void AddWeapon(WeaponsKinds kind)
        {
            GlobalWeapon w;
            TryAddWeapon(kind, out w);
        }
        
        public void RemoveWeapon(WeaponsKinds kind)
        {
            GlobalWeapon w;
            TryRemoveWeapon(kind, out w);
        }

        public bool TryRemoveWeapon(WeaponsKinds kind, out GlobalWeapon weapon)
        {
            int intKind = (int)kind;
            if(Weapons.RemoveObjectByType(intKind, out weapon)) {
                // Unhooked before any switch or event happens.
                weapon.Change -= OnChangeWeaponData;
                // A removed current weapon gives way to the default weapon.
                if(weapon == currentWeapon) {
                    SetDefaultWeapon();
                }
                if(Change != null) {
                    Change(this);
                }
                return true;
            }
            weapon = null;
            return false;
        }

        public void ChooseWeaponInFamily(WeaponsKinds kind)
        {
            // Nothing happens when the families refuse the kind.
            if(Weapons.SetCurrentChosenSubtypeByType((int)kind)) {
                var weapon = GetWeapon(kind);
                if(currentWeapon != null) {                    
                    // If the current weapon's family now has a different chosen weapon, the
                    // current weapon follows it. Example: with rifle A current, choosing rifle B
                    // of the same subtype switches the current weapon to B, while choosing a
                    // pistol leaves A current.
                    var weaponOnCurrent = Weapons.GetChosenWeapon(currentWeapon.SUBTYPE);
                    if(weaponOnCurrent != null && weaponOnCurrent.TYPE != currentWeapon.TYPE) {
                        SetCurrentWeapon((WeaponsKinds)weaponOnCurrent.TYPE);
                    }
                }
                    
                if(ChangeChosenWeapon != null) {
                    ChangeChosenWeapon(weapon);
                }
            }
        }

        public void SetCurrentWeapon(WeaponsKinds kind)
        {
            int intKind = (int)kind;

            // The same kind as the current one does nothing and raises no event.
            if(CurrentTypeWeapon == intKind) {
                return;
            }
            // With no default yet, it is fetched from the character; the setter may also make it
            // current.
            if(defaultWeapon == null) {
                DefaultWeapon = character.CombatControl.DefaultWeapon;
            }    
            // The default weapon's kind is matched before the families are searched.
            if(defaultWeapon.TYPE == intKind) {
                // The handler moves with the current weapon, so only the current weapon raises
                // ChangeCurrentWeaponData.
                currentWeapon.Change -= OnChangeCurrentWeapon;
                currentWeapon = defaultWeapon;
                currentWeapon.Change += OnChangeCurrentWeapon;
                if(ChangeCurrentWeapon != null) {
                    ChangeCurrentWeapon();
                }
                return;
            }
            // Only a kind the families accept becomes current, and it is made the chosen one in
            // its family too; otherwise the current weapon stays as it is.
            if(Weapons.SetCurrentChosenSubtypeByType(intKind)) {    
                currentWeapon.Change -= OnChangeCurrentWeapon;
                currentWeapon = Weapons.GetObjectByType(intKind);
                currentWeapon.Change += OnChangeCurrentWeapon;
                if(ChangeCurrentWeapon != null) {
                    ChangeCurrentWeapon();
                }
            }
        }

        void OnChangeWeaponData(GlobalWeapon weapon)
        {
            if(ChangeWeaponData != null) {
                ChangeWeaponData(weapon);
            }
        }

        void OnChangeCurrentWeapon(GlobalWeapon weapon)
        {
            if(ChangeCurrentWeaponData != null) {
                ChangeCurrentWeaponData();
            }
        }

        public bool CheckSlot(ClothesSlotType slot, out GameObject go)
        {
            return slots.GetSlot((int)slot, out go);
        }

        public void UnequipAll()
        {
            slots.UnequipSlot(defSlot1);
            slots.UnequipSlot(defSlot2);
        }
        
        public void RemoveSlots()
        {
            GameObject ob;
            // Objects taken out of the hand slots are destroyed; Unity removes them at the end of
            // the frame.
            if(slots.RemoveSlot(defSlot1,out ob) && ob != null) {
                GameObject.Destroy(ob);
            }
            if(slots.RemoveSlot(defSlot2,out ob) && ob != null) {
                GameObject.Destroy(ob);
            }
        }

        public void Equip(int slot, GameObject go)
        {
            // Both hand slots are emptied and their objects destroyed before go is added,
            // whichever slot is given.
            RemoveSlots();
            slots.AddObjectToSlot(slot, go);
        }

        public void SetDefaultWeapon()
        {
            // Does nothing while no default is set; otherwise switches through the kind overload
            // using Info.ID.
            if(defaultWeapon != null) {
                SetCurrentWeapon((WeaponsKinds)defaultWeapon.Info.ID);
            }
        }

        public void SetLimitedAmmo(WeaponsKinds kind, bool limit = true)
        {
            var w = Weapons.GetObjectByType((int)kind);
            if(w != null) {
                w.SetLimitAmmo(limit);
            }
        }

        public void SetCurrentWeapon(WeaponsSubTypes subtype)
        {
            int intSubType = (int)subtype;
            // A current weapon already in this subtype means there is nothing to do.
            if(CurrentSubTypeWeapon == intSubType) {
                return;
            }
            // Prefers the family's chosen weapon. Otherwise it falls back to the default when its
            // Info.Type equals the subtype, and else it leaves the current weapon as it is.
            var choosed = Weapons.GetChosenWeapon((int)subtype);
            if(choosed != null) {
                SetCurrentWeapon((WeaponsKinds)choosed.TYPE);
            } else {
                if(defaultWeapon == null) {
                    DefaultWeapon = character.CombatControl.DefaultWeapon;
                }
                if(defaultWeapon.Info.Type == intSubType) {
                    SetCurrentWeapon((WeaponsKinds)defaultWeapon.TYPE);
                }
            }
        }

        public void AddWeaponAmmo(WeaponsKinds weaponKind, int count, bool reloadCage = false)
        {
            GlobalWeapon weapon;
            // Kinds not in the inventory are ignored; ReloadCage runs only after the ammo is
            // added.
            if(Weapons.TryGetObjectByType((int)weaponKind, out weapon)) {
                weapon.AddCountAmmo(count);
                if(reloadCage) {
                    weapon.ReloadCage();
                }
            }
        }

        public void AddWeaponCages(WeaponsKinds weaponKind, int count, bool reloadCage = false)
        {
            GlobalWeapon weapon;
            if(Weapons.TryGetObjectByType((int)weaponKind, out weapon)) {
                weapon.AddCages(count);
                if(reloadCage) {
                    weapon.ReloadCage();
                }
            }
        }

        /// <summary>
        /// Lazy buffer sized by WeaponStaticData.CountKinds and shared by both AddAll methods, so
        /// they refill one array instead of allocating on each call.
        /// </summary>
        GlobalWeapon[] _ws;
        GlobalWeapon[] AllWeapons
        {
            get
            {
                if(_ws == null) {
                    _ws = new GlobalWeapon[WeaponStaticData.CountKinds];
                }
                return _ws;
            }
        }
        
        public void AddAllWeaponAmmo(int count)
        {
            // A zero count returns early; nulls in the filled array are skipped, and negative
            // counts are passed on as they are.
            if(count == 0) {
                return;
            }
            var arr = AllWeapons;
            var ammount = GetAll(ref arr);
            for(int i = 0; i < ammount; ++i) {
                if(arr[i] != null) {
                    arr[i].AddCountAmmo(count);
                }
            }
        }
        
        public void AddAllWeaponCages(int count)
        {
            if(count == 0) {
                return;
            }
            var arr = AllWeapons;
            var ammount = GetAll(ref arr);
            for(int i = 0; i < ammount; ++i) {
                if(arr[i] != null) {
                    arr[i].AddCages(count);
                }
            }
        }
    }
