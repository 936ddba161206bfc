/*
 * Checks the player's weapons through the running city: owning and choosing weapons with their
 * buttons, saving them over a restart, firing, reloading, locking on targets and using the sniper
 * scope. Most tests go through the PlayerWeaponControl that the Weapons property reads from the
 * current PlayerController, so it always reflects the latest City.Start. Hold stands in for a
 * finger on a screen button and controls how long it is held, which sets how many shots go off.
 * StartWithPistol gives the common start for the firing tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Weapons;
using Xunit;

public class WeaponsTests
{
    static PlayerWeaponControl Weapons
    {
        // Read on every use rather than stored, so after a second City.Start it points to the new
        // controller.
        get { return PlayerController.I.ControlWeapon; }
    }

    // A finger held on a button of the game screen, then lifted.
    static void Hold(GameObject button, float seconds)
    {
        // Every down handler on the button gets the same event data, then the same data is passed
        // to the up handlers, so each component sees a matching press and release.
        var data = new PointerEventData(null);
        foreach (IPointerDownHandler handler in button.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        Engine.Run(seconds);
        foreach (IPointerUpHandler handler in button.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        // One more frame lets the release take effect before the caller checks anything.
        Engine.Step();
    }

    // A player who owns a pistol with 34 rounds takes it in hand with its button.
    static void StartWithPistol()
    {
        City.Start();
        Engine.Step();
        Weapons.AddWeaponAmmo(WeaponsKinds.G_17, 34);
        Program.Command("click ChooseWeaponPISTOL");
        Engine.Step();
    }

    [Fact]
    public void TheWeaponSetSurvivesARestart()
    {
        City.Start();
        Engine.Step();
        Weapons.AddWeaponAmmo(WeaponsKinds.G_17, 20);
        Weapons.AddWeaponAmmo(WeaponsKinds.G_17_Laser, 40);
        Weapons.AddWeaponAmmo(WeaponsKinds.M_2004, 60);
        // Five more rounds are added to every owned weapon: 20 + 5 = 25, 40 + 5 = 45 and 60 + 5 =
        // 65, which the checks after the restart expect.
        Weapons.AddWeaponAllAmmo(5);
        Weapons.ChooseWeaponInFamily(WeaponsKinds.G_17_Laser);
        Weapons.AddSkin(WeaponsKinds.G_17_Laser, 2);
        Engine.Quit();

        // After Engine.Quit, City.Start(false) brings back the weapons, ammo, skin and choice of
        // the pistol family from before; SV_106 was never added, so it stays unavailable.
        City.Start(false);
        Engine.Step();

        Assert.True(Weapons.CheckAvailable(WeaponsKinds.G_17_Laser, 2));
        Assert.False(Weapons.CheckAvailable(WeaponsKinds.SV_106));
        Assert.Equal(25, Weapons.GetAmmoInfo(WeaponsKinds.G_17).FullAmmo);
        Assert.Equal(45, Weapons.GetAmmoInfo(WeaponsKinds.G_17_Laser).FullAmmo);
        Assert.Equal(65, Weapons.GetAmmoInfo(WeaponsKinds.M_2004).FullAmmo);
        Program.Command("click ChooseWeaponPISTOL");
        Assert.Equal(WeaponsKinds.G_17_Laser, Weapons.CurrentTypeWeapon);
        Assert.Equal(2, Weapons.CurrentWeapon.SkinID);
    }

    [Fact]
    public void TheButtonPutsThePistolInTheHand()
    {
        StartWithPistol();

        Assert.Equal(WeaponsKinds.G_17, Weapons.CurrentTypeWeapon);
        GameObject gun;
        // Slot 5 of the inventory holds the drawn pistol object; switching to fists deactivates it
        // rather than destroying it.
        Assert.True(Player.Info.Inventory.Slots.GetSlot(5, out gun));
        Assert.NotNull(gun.GetComponent<PropertiesWeapon>());

        Program.Command("click ChooseWeaponFISTS");
        Engine.Step();
        Assert.Equal(WeaponsKinds.Fists, Weapons.CurrentTypeWeapon);
        Assert.False(gun.activeSelf);
    }

    [Fact]
    public void TheCurrentWeaponReportsItsChangesUntilItIsTakenAway()
    {
        City.Start();
        Engine.Step();
        WeaponInventory inventory = Player.Info.Inventory.Weapons;
        int changes = 0;
        Weapons.ChangeCurrentWeaponData += () => changes++;

        // The fists that the player starts with.
        Weapons.CurrentWeapon.SkinID = 0;
        // Changing the skin of the current weapon raises the change event once.
        Assert.Equal(1, changes);

        Weapons.AddWeaponAmmo(WeaponsKinds.G_17, 34);
        Program.Command("click ChooseWeaponPISTOL");
        Engine.Step();
        GlobalWeapon pistol = Weapons.CurrentWeapon;
        inventory.RemoveWeapon(WeaponsKinds.G_17);
        Engine.Step();

        Assert.Equal(WeaponsKinds.Fists, Weapons.CurrentTypeWeapon);
        changes = 0;
        // Once the pistol has been removed, changes to it no longer raise the event, so the
        // listener is tied only to the weapon now in hand.
        pistol.AddCountAmmo(1);
        Assert.Equal(0, changes);
    }

    [Fact]
    public void AllWeaponsAreTheAvailableOnes()
    {
        City.Start();
        Engine.Step();
        WeaponInventory inventory = Player.Info.Inventory.Weapons;
        Weapons.AddWeaponAmmo(WeaponsKinds.G_17, 34);
        Weapons.AddWeaponAmmo(WeaponsKinds.G_17_Laser, 34);
        GlobalWeapon pistol = inventory.GetWeapon(WeaponsKinds.G_17);
        // With Available set to 0 the pistol is owned but left out of GetAll.
        pistol.Available = 0;

        var all = new GlobalWeapon[WeaponStaticData.CountKinds];
        // GetAll fills the array and returns how many entries it wrote; the array is sized to the
        // number of weapon kinds so every kind fits, and Take keeps only the written ones.
        var got = all.Take(inventory.GetAll(ref all)).ToArray();

        Assert.DoesNotContain(pistol, got);
        Assert.Contains(inventory.GetWeapon(WeaponsKinds.G_17_Laser), got);
        Assert.Contains(inventory.GetWeapon(WeaponsKinds.Fists), got);
    }

    [Fact]
    public void AFullyDisabledWeaponButtonIsHidden()
    {
        City.Start();
        Engine.Step();
        var button = GameObject.Find("ChooseWeaponPISTOL").GetComponent<UIButtonChooseWeapon>();

        button.FullDisable = true;
        // Setting FullDisable hides the button at once and clearing it shows it again, with the
        // property reading back what was set.
        Assert.False(button.gameObject.activeSelf);
        Assert.True(button.FullDisable);
        button.FullDisable = false;
        Assert.True(button.gameObject.activeSelf);
        Assert.False(button.FullDisable);
    }

    [Fact]
    public void TheAttackButtonHidesWithNone()
    {
        City.Start();
        Engine.Step();
        ButtonAttack attack = UIGamePanel.I.AttackButton;

        // SetNone removes the attack button from the scene, so GameObject.Find no longer finds it,
        // and Active(true) brings it back.
        attack.SetNone();
        Assert.Null(GameObject.Find("AttackButton"));
        attack.Active(true);
        Assert.NotNull(GameObject.Find("AttackButton"));
        attack.SetNone();
        Assert.Null(GameObject.Find("AttackButton"));
    }

    [Fact]
    public void HoldingAttackShootsTheTargetInFront()
    {
        StartWithPistol();
        var target = GameObject.Find("ShootingTarget").GetComponent<Healther>();
        int hp = target.HP;

        // Two shots, half a second apart: the first leaves straight ahead before the target is
        // locked, the second goes to the target's aim point, its head, which takes double damage.
        Hold(GameObject.Find("AttackButton"), 0.6f);

        // FullAmmo counts every round including the cage: 34 - 2 = 32, while the 17-round cage
        // drops to 15; the head shot alone takes the 20 HP.
        Assert.Equal(32, Weapons.GetAmmoInfo(WeaponsKinds.G_17).FullAmmo);
        Assert.Equal(15, Weapons.GetAmmoInfo(WeaponsKinds.G_17).CurCountAmmoInCage);
        Assert.Equal(hp - 20, target.HP);

        Hold(UIGamePanel.I.ButtonsCharControl.transform.Find("WeaponReloadButton").gameObject, 0f);
        // Reloading takes about three seconds; afterwards the cage is full again and FullAmmo
        // stays 32, since rounds only move into the cage.
        Engine.Run(3.1f);
        Assert.Equal(17, Weapons.GetAmmoInfo(WeaponsKinds.G_17).CurCountAmmoInCage);
        Assert.Equal(32, Weapons.GetAmmoInfo(WeaponsKinds.G_17).FullAmmo);
    }

    [Fact]
    public void RifleRoundsLowerTheLifeOfAParkedCarInTheirWay()
    {
        City.Start();
        Engine.Step();
        var car = (CarInfo)VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.CAR, 0, new Vector3(0f, 0f, 5f), Quaternion.identity);
        Weapons.AddWeaponAmmo(WeaponsKinds.M_2004, 60);
        Program.Command("click ChooseWeaponRIFLE");

        Hold(GameObject.Find("AttackButton"), 0.6f);

        // In 0.6 seconds the rifle fires six rounds, 60 to 54, and the car 5 units ahead takes
        // damage.
        Assert.Equal(54, Weapons.GetAmmoInfo(WeaponsKinds.M_2004).FullAmmo);
        Assert.True(car.LifeControl.Life < car.LifeControl.MaxLifes);
    }

    [Fact]
    public void AttackingLocksOnTheNearestLivingTarget()
    {
        StartWithPistol();
        var target = GameObject.Find("ShootingTarget");

        Hold(GameObject.Find("AttackButton"), 0.1f);
        // Half a second after a short press the target is locked, its crosshair is shown and the
        // player has turned towards it.
        Engine.Run(0.5f);

        Assert.Equal(target.transform, PlayerCrosshair.Instance.TARGET);
        Assert.NotNull(GameObject.Find("TargetCrosshair"));
        Assert.True(Player.Info.TF.forward.x > 0.1f);

        // Killing the target clears the lock, the crosshair and the combat target within one
        // frame.
        target.GetComponent<Healther>().SetDamage(1000, true, null);
        Engine.Step();
        Assert.Null(PlayerCrosshair.Instance.TARGET);
        Assert.Null(GameObject.Find("TargetCrosshair"));
        Assert.Null(Player.Info.CombatControl.Target);
    }

    [Fact]
    public void FistsLockOnNothing()
    {
        StartWithPistol();
        Hold(GameObject.Find("AttackButton"), 0.1f);
        Assert.NotNull(PlayerCrosshair.Instance.TARGET);

        Program.Command("click ChooseWeaponFISTS");
        Hold(GameObject.Find("AttackButton"), 0.1f);

        Assert.Null(PlayerCrosshair.Instance.TARGET);
        // Only the first press fired the pistol, 34 to 33; the press with fists fires no pistol
        // round and locks on nothing.
        Assert.Equal(33, Weapons.GetAmmoInfo(WeaponsKinds.G_17).FullAmmo);
    }

    [Fact]
    public void TheAimButtonTogglesTheSniperScope()
    {
        City.Start();
        Engine.Step();
        Weapons.AddWeaponAmmo(WeaponsKinds.SV_106, 20);
        Program.Command("click ChooseWeaponSNIPER");
        Hold(GameObject.Find("AttackButton"), 0.1f);
        var sniper = SniperRifleControl.I;
        RaycastHit[] seen = null;
        // The listener is attached before the scope opens so it records the hits reported while
        // aiming.
        sniper.OnTarget += hits => seen = hits;

        Program.Command("click AimButton");
        Engine.Step();

        Assert.Equal(SniperControlState.On, sniper.State);
        Assert.False(sniper.MainCamera.enabled);
        Assert.True(sniper.FirstCamera.enabled);
        Assert.Equal(1f, Player.Info.CombatControl.InputData.Aim);
        Assert.Contains(seen, hit => hit.transform.name == "ShootingTarget");
        // At the slider's top the scope camera's field of view is 20 and the zoom text reads 3.0.
        GameObject.Find("ZoomSlider").GetComponent<UnityEngine.UI.Slider>().value = 1f;
        Assert.Equal(20f, sniper.FirstCamera.fieldOfView);
        Assert.Equal("3.0", GameObject.Find("ZoomText").GetComponent<UnityEngine.UI.Text>().text);

        Program.Command("click AimButton");
        Engine.Step();

        Assert.Equal(SniperControlState.Off, sniper.State);
        Assert.True(sniper.MainCamera.enabled);
        // Closing the scope turns the main camera back on and removes the sniper panel.
        Assert.Null(GameObject.Find("SniperPanel"));

        // Out of the scope, the rifle shoots from its muzzle again, to the target's head.
        Hold(GameObject.Find("AttackButton"), 0.6f);
        Assert.False(GameObject.Find("ShootingTarget").GetComponent<Healther>().isLived);
    }

    [Fact]
    public void TheScopeOfAnEarlierStartLeavesTheAimButton()
    {
        City.Start();
        Engine.Step();
        var earlier = SniperRifleControl.I;
        City.Start();
        Engine.Step();
        Weapons.AddWeaponAmmo(WeaponsKinds.SV_106, 20);
        Program.Command("click ChooseWeaponSNIPER");
        Hold(GameObject.Find("AttackButton"), 0.1f);

        Program.Command("click AimButton");
        Engine.Step();

        // A second City.Start replaces the scope instance; aiming opens the new one and leaves the
        // earlier one off.
        Assert.NotSame(earlier, SniperRifleControl.I);
        Assert.Equal(SniperControlState.On, SniperRifleControl.I.State);
        Assert.Equal(SniperControlState.Off, earlier.State);
    }
}
