/*
 * Adapts the character's WeaponInventory for the player and keeps saved progress in StaticData.PD
 * in step with it. Init attaches to a character, replays saved weapons, ammo, skins and family
 * choices through LoadData, and then calls Bind. Bind wires inventory events and UI attack and
 * reload buttons. The inventory's chosen-weapon and weapon-data events store values in PD before
 * being raised again. ManualUpdate copies the attack button into the combat input each frame and
 * picks an aim point from PlayerCrosshair.Instance. Init must run before any other member is used,
 * since weaponInv is unset until then.
 */
using System;

using UnityEngine;

using Weapons;

public class PlayerWeaponControl : IChooseWeapon
{
    /// <summary>
    /// Skin index that AddWeapon always opens through AddSkin.
    /// </summary>
    public const int DefaultSkin = 0;

    private CharacterInfo character;

    private WeaponInventory weaponInv;
        
    ~PlayerWeaponControl()
    {
        UserInterfaceCallback.ClickAttack -= OnClickAttack;
    }

    public event Action<GlobalWeapon> ChangeChoosenWeapon;
    public event Action ChangeCurrentWeapon;
    public event Action ChangeCurrentWeaponData;
    public event Action<GlobalWeapon> ChangeWeaponData;

    public void ChooseWeaponInFamily(WeaponsKinds kind)
    {
        weaponInv.ChooseWeaponInFamily(kind);
    }
    public GlobalWeapon GetCurrentChooseWeaponInFamily(WeaponsSubTypes subtype)
    {
        return weaponInv.GetCurrentChooseWeaponInFamily(subtype);
    }
    /// <summary>
    /// Maps the kind to its subtype through the static weapon table and returns null when no
    /// mapping exists.
    /// </summary>
    public GlobalWeapon GetCurrentChooseWeaponInFamily(WeaponsKinds kind)
    {
        WeaponsSubTypes subtype;
        if (StaticDataObjects.Weapons.SubtypeByType(kind, out subtype))
        {
            return GetCurrentChooseWeaponInFamily(subtype);
        }
        return null;
    }
    public bool CheckChosenWeaponInFamily(WeaponsSubTypes subType)
    {
        return weaponInv.CheckChosenInFamily(subType);
    }

    /// <summary>
    /// The array is passed by ref so the inventory can fill or replace it; the return value is the
    /// number of entries.
    /// </summary>
    public int GetChoosedInFamilies(ref GlobalWeapon[] weapons)
    {
        return weaponInv.GetChoosedInFamilies(ref weapons);
    }

    public void SetCurrentWeapon(WeaponsKinds kind)
    {
        weaponInv.SetCurrentWeapon(kind);
    }

    public void SetCurrentWeapon(WeaponsSubTypes subType)
    {
        weaponInv.SetCurrentWeapon(subType);
    }
    public WeaponsKinds CurrentTypeWeapon { get { return (WeaponsKinds)weaponInv.CurrentTypeWeapon; } }
    public WeaponsSubTypes CurrentSubTypeWeapon { get { return (WeaponsSubTypes)weaponInv.CurrentSubTypeWeapon; } }
    public GlobalWeapon CurrentWeapon { get { return weaponInv.CurrentWeapon; } }

    /// <summary>
    /// Does nothing when no weapon is current. Otherwise it adds ammo to the current weapon's kind
    /// and passes autoReloadWhenAddWeapon along.
    /// </summary>
    public void AddWeaponAmmoInCurrentWeapon(int count)
    {
        var cw = weaponInv.CurrentWeapon;
        if (cw != null)
        {
            weaponInv.AddWeaponAmmo((WeaponsKinds)cw.TYPE, count, autoReloadWhenAddWeapon);
        }
    }
    public void AddWeaponAllCages(int count)
    {
        weaponInv.AddAllWeaponCages(count);
    }
    public void AddWeaponAllAmmo(int count)
    {
        weaponInv.AddAllWeaponAmmo(count);
    }
    /// <summary>
    /// AddWeapon runs first, so the ammo always lands on an owned weapon that PD also records as
    /// opened.
    /// </summary>
    public void AddWeaponAmmo(WeaponsKinds kind, int count)
    {
        AddWeapon(kind);
        weaponInv.AddWeaponAmmo(kind, count, autoReloadWhenAddWeapon);
    }
    public void AddWeaponCages(WeaponsKinds kind, int count)
    {
        AddWeapon(kind);
        weaponInv.AddWeaponCages(kind, count, autoReloadWhenAddWeapon);
    }
    public bool IsFullAmmo(WeaponsKinds kind)
    {
        var win = weaponInv.GetWeapon(kind);
        return win != null && win.IsFullAmmo;
    }
    /// <summary>
    /// The flag is inverted: state true asks the inventory for limited = false.
    /// </summary>
    public void SetUnlimitedAmmo(WeaponsKinds kind, bool state = true)
    {
        weaponInv.SetLimitedAmmo(kind, !state);
    }
    public void InstantlyReload()
    {

    }
    /// <summary>
    /// An unowned kind yields the default AmmoInfo rather than null.
    /// </summary>
    public AmmoInfo GetAmmoInfo(WeaponsKinds kind)
    {
        var win = weaponInv.GetWeapon(kind);
        return win == null ? default(AmmoInfo) : win.Ammo;
    }

    private void OnChangeCurrentWeapon()
    {
        if (ChangeCurrentWeapon != null)
        {
            ChangeCurrentWeapon();
        }
    }
    /// <summary>
    /// Saves the chosen weapon's ID under its type before listeners are told, so PD already matches
    /// when they run.
    /// </summary>
    private void OnChangeChoosenWeapon(GlobalWeapon weapon)
    {
        StaticData.PD.ChosedWeapons[weapon.Info.Type] = weapon.Info.ID;
        if (ChangeChoosenWeapon != null)
        {
            ChangeChoosenWeapon(weapon);
        }
    }
    private void OnChangeCurrentWeaponData()
    {
        if (ChangeCurrentWeaponData != null)
        {
            ChangeCurrentWeaponData();
        }
    }
    /// <summary>
    /// Saves the weapon's FullAmmo as its stored ammo count before raising the event.
    /// </summary>
    private void OnChangeWeaponData(GlobalWeapon weapon)
    {
        StaticData.PD.CountAmmoWeapons[weapon.TYPE] = weapon.Ammo.FullAmmo;
        if (ChangeWeaponData != null)
        {
            ChangeWeaponData(weapon);
        }
    }
    /// <summary>
    /// Every handler is removed first, so Bind(true) never subscribes twice and Bind(false) only
    /// detaches.
    /// </summary>
    private void Bind(bool state)
    {
        weaponInv.ChangeChosenWeapon -= OnChangeChoosenWeapon;
        weaponInv.ChangeCurrentWeapon -= OnChangeCurrentWeapon;
        weaponInv.ChangeCurrentWeaponData -= OnChangeCurrentWeaponData;
        weaponInv.ChangeWeaponData -= OnChangeWeaponData;
        UserInterfaceCallback.ClickAttack -= OnClickAttack;
        UserInterfaceCallback.ClickReload -= OnClickReload;
        if (state)
        {
            weaponInv.ChangeChosenWeapon += OnChangeChoosenWeapon;
            weaponInv.ChangeCurrentWeapon += OnChangeCurrentWeapon;
            weaponInv.ChangeCurrentWeaponData += OnChangeCurrentWeaponData;
            weaponInv.ChangeWeaponData += OnChangeWeaponData;
            UserInterfaceCallback.ClickAttack += OnClickAttack;
            UserInterfaceCallback.ClickReload += OnClickReload;
        }
    }

    private void OnClickReload()
    {
        // Each reload click sets the reload input to 1.
        character.CombatControl.InputData.Reload = 1;
    }

    private bool clickAttack = false;

    /// <summary>
    /// Only the character's and the sniper's attack buttons drive the attack input. Other ids are
    /// ignored.
    /// </summary>
    private void OnClickAttack(int id, bool state)
    {
        if (id == ButtonAttack.Char || id == ButtonAttack.Sniper)
        {
            clickAttack = state;
            character.CombatControl.InputData.Attack = (state ? 1 : 0);
        }
    }

    private bool autoAim = false;
    public bool AutoAim
    {
        get { return autoAim; }
        set { autoAim = value; }
    }

    /// <summary>
    /// Rewrites the attack input from clickAttack every call, overriding other writes. While
    /// attacking with the crosshair enabled and nothing locked, it tries FindNextTarget. It then
    /// aims at AIMPOINT, which falls back to the point ahead of the player. When not attacking, it
    /// aims only if a lock exists.
    /// </summary>
    public void ManualUpdate()
    {
        if(character.CombatControl == null)
            return;

        character.CombatControl.InputData.Attack = (clickAttack ? 1 : 0);
            
        if (clickAttack)
        {
            if (PlayerCrosshair.Instance.enabled && PlayerCrosshair.Instance.TARGET == null)
            {
                PlayerCrosshair.Instance.FindNextTarget();
            }
            character.CombatControl.Target = PlayerCrosshair.Instance.AIMPOINT;
        }
        else
        {
            if (PlayerCrosshair.Instance.TARGET != null)
            {
                character.CombatControl.Target = PlayerCrosshair.Instance.AIMPOINT;
            }
            else
            {
                character.CombatControl.Target = null;
            }
        }
    }

		/// <summary>
		/// These flags are read by ammo, cage and skin additions, including those LoadData replays.
		/// </summary>
		public bool autoAddWeaponWhenAddAmmo = true;
		public bool autoReloadWhenAddWeapon  = true;
		public bool autoChangeSkinWhenAddSkin = true;

    /// <summary>
    /// A saved OpenedWeapons value above -1 marks the kind as owned. Its saved ammo is used if
    /// positive and is 0 otherwise. For example, opened 1 with ammo 40 gives that kind with 40
    /// rounds, and a saved skin above -1 is then applied. The second loop restores each subtype's
    /// chosen ID, cast to a kind. Where none is saved, the inventory's current choice is written
    /// back to PD.
    /// </summary>
    void LoadData()
    {
        int value;
        for (int i = 0; i < WeaponStaticData.CountKinds; i++)
        {
            if (StaticData.PD.OpenedWeapons.TryGetValue(i, out value))
            {
                if (value > -1)
                {
                    int ammo = 0;
                    if (StaticData.PD.CountAmmoWeapons.TryGetValue(i, out value) && value > 0)
                    {
                        ammo = value;
                    }
                    AddWeaponAmmo((WeaponsKinds)i, ammo);
                    if (StaticData.PD.ChosedSkinWeapons.TryGetValue(i, out value) && value > -1)
                    {
                        ChangeSkin((WeaponsKinds)i, value);
                    }
                }
            }
        }
        for (int i = 0; i < WeaponStaticData.CountSubtypes; i++)
        {
            if (StaticData.PD.ChosedWeapons.TryGetValue(i, out value) && value > -1)
            {
                ChooseWeaponInFamily((WeaponsKinds)value);
            }
            else
            {
                var weap = GetCurrentChooseWeaponInFamily((WeaponsSubTypes)i);
                if (weap != null)
                {
                    StaticData.PD.ChosedWeapons[i] = weap.Info.ID;
                }
            }
        }
    }

    /// <summary>
    /// A kind is available only if PD lists it as opened, the inventory holds it and the requested
    /// skin is opened.
    /// </summary>
    public bool CheckAvailable(WeaponsKinds kind, int Skin = DefaultSkin)
    {
        return StaticData.PD.OpenedWeapons.ContainsKey((int)kind) && weaponInv.Check(kind) && CheckSkin(kind, Skin);
    }
    public void ChangeSkin(WeaponsKinds kind, int Skin = DefaultSkin)
    {
        if (CheckSkin(kind, Skin))
        {
            if(weaponInv.ChangeSkin(kind, Skin))
            {
                StaticData.PD.ChosedSkinWeapons[(int)kind] = Skin;
            }
        }
    }
    /// <summary>
    /// Indexes OpenedSkinWeapons directly, so an entry for the kind must already exist.
    /// </summary>
    public bool CheckSkin(WeaponsKinds kind, int Skin = DefaultSkin)
    {
        return StaticData.PD.OpenedSkinWeapons[(int)kind].Contains(Skin);
    }
    /// <summary>
    /// AddWeapon and AddSkin call each other. The cycle ends because AddWeapon calls AddSkin only
    /// when TryAddWeapon reports that the weapon was newly added.
    /// </summary>
    public void AddSkin(WeaponsKinds kind, int Skin = DefaultSkin)
    {
        AddWeapon(kind);
        var win = weaponInv.GetWeapon(kind);
        if (win != null && !CheckSkin(kind, Skin))
        {
            StaticData.PD.OpenedSkinWeapons[(int)kind].Add(Skin);
            if (autoChangeSkinWhenAddSkin)
            {
                ChangeSkin(kind, Skin);
            }
        }
    }

    public void AddWeapon(WeaponsKinds kind)
    {
        GlobalWeapon win;
        if (weaponInv.TryAddWeapon(kind, out win))
        {
            // Only a stored -1 is raised to 1, so other opened values are kept; the kind's key
            // must already be present.
            if (StaticData.PD.OpenedWeapons[(int)kind] == -1)
            {
                StaticData.PD.OpenedWeapons[(int)kind] = 1;
            }
            AddSkin(kind);
            return;
        }
    }

    /// <summary>
    /// Detaches from any previous character first. LoadData runs before Bind(true), so replayed
    /// inventory changes do not trigger the PD-writing handlers. A null character, or one without
    /// an inventory, leaves nothing bound.
    /// </summary>
    public void Init(CharacterInfo chara)
    {
        if (character != null)
        {
            Bind(false);
        }

        character = chara;

        if (character != null && character.Inventory != null)
        {
            weaponInv = character.Inventory.Weapons;
            LoadData();
            Bind(true);
        }
    }
}
