/*
 * Exercises the bonus panel opened by BonusPlusButton. A bonus button pays its reward one frame
 * after it is pressed, then goes inactive for a cooldown measured in engine time. Live reads
 * whether a named Button component is enabled, which is how the tests see a cooldown. The money
 * bonus shows that its cooldown survives BonusesController being disabled and enabled again. The
 * first-aid bonus chooses between healing and giving a kit by the player's health. The tank bonus
 * needs two presses and places a vehicle in front of the player.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusesTests
{
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so asking for one throws here
    /// rather than returning false.
    /// </summary>
    static bool Live(string button)
    {
        return GameObject.Find(button).GetComponent<Button>().enabled;
    }

    [Fact]
    public void AMoneyBonusIsGivenAfterItsAdThenWaitsOutItsCooldown()
    {
        City.Start();
        int money = PlayerController.I.ControlCurrency.Money;

        Program.Command("click BonusPlusButton");
        Program.Command("click BonusMoney");
        Engine.Step();
        Assert.Equal(money + 5000, PlayerController.I.ControlCurrency.Money);
        Assert.False(Live("BonusMoney"));

        // Pressed during its cooldown, the button pays nothing, and money stays at +5000.
        Program.Command("click BonusMoney");
        Engine.Step();
        Assert.Equal(money + 5000, PlayerController.I.ControlCurrency.Money);

        // The money cooldown is under two seconds. After Run(2f) the button is live again, and the
        // next press brings the total to +10000.
        Engine.Run(2f);
        Assert.True(Live("BonusMoney"));
        Program.Command("click BonusMoney");
        Engine.Step();
        Assert.Equal(money + 10000, PlayerController.I.ControlCurrency.Money);

        // A cooldown goes on after the bonuses are disabled and enabled again.
        Engine.Run(3f);
        Program.Command("click BonusMoney");
        Engine.Step();
        // The controller is disabled one frame after a paid press. The button is still dead once
        // it is enabled again, and it only comes back after two more seconds.
        BonusesController.Instance.enabled = false;
        Engine.Step();
        Assert.False(Live("BonusMoney"));
        BonusesController.Instance.enabled = true;
        Engine.Run(2f);
        Assert.True(Live("BonusMoney"));
    }

    [Fact]
    public void TheFirstAidBonusHealsALowPlayerAndGivesAHealthyOneAKit()
    {
        City.Start();
        Healther life = Player.Info.LifeControl;
        int kits = StaticData.PD.CountHealthPackage;
        Program.Command("click BonusPlusButton");

        // At 30 HP the bonus heals to PlayerData.MaxPlayerHealth and leaves the kit count alone.
        // At 80 HP, two seconds later, it leaves health at 80 and adds one kit instead.
        life.HP = 30;
        Program.Command("click BonusHealth");
        Engine.Step();
        Assert.Equal(PlayerData.MaxPlayerHealth, life.HP);
        Assert.Equal(kits, StaticData.PD.CountHealthPackage);

        Engine.Run(2f);
        life.HP = 80;
        Program.Command("click BonusHealth");
        Engine.Step();
        Assert.Equal(80, life.HP);
        Assert.Equal(kits + 1, StaticData.PD.CountHealthPackage);
    }

    [Fact]
    public void TheTankBonusTakesTwoAdsAndSetsATankBeforeThePlayer()
    {
        City.Start();
        Program.Command("click BonusPlusButton");

        Program.Command("click BonusTank");
        Engine.Step();
        // The first press only moves the counter label to 1/2. No Car19 clone exists until the
        // second press.
        Assert.Equal("1/2", GameObject.Find("BonusTankWatched").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("Car19(Clone)"));

        Program.Command("click BonusTank");
        Engine.Step();
        Transform player = Player.Info.TF;
        GameObject tank = GameObject.Find("Car19(Clone)");
        // The tank is placed 10 units along the player's forward and 2 up. For example, a player
        // at the origin facing +Z gets the tank at (0, 2, 10).
        Assert.Equal(player.position + player.forward * 10 + Vector3.up * 2, tank.transform.position);
        Assert.True(MiniKostilMissionController.IsTank);
        Assert.False(Live("BonusTank"));
        // The tank cooldown lies between 10 and 16 seconds: the button is still dead at 10 and
        // live at 16.
        Engine.Run(10f);
        Assert.False(Live("BonusTank"));
        Engine.Run(6f);
        Assert.True(Live("BonusTank"));

        // The tank fires its cannon, as the tank in the city does.
        IAmmo shells = tank.GetComponentInChildren<PropertiesWeapon>().Ammo;
        Assert.True(PlayerController.I.VehicleControl.ForceSeatInVehicle(tank.GetComponent<CarInfo>()));
        Engine.Run(1f);
        // A short drag on the vehicle attack button fires one shot, which the cage count of 29
        // checks.
        Program.Command("drag AttackButtonVehicle 0 0 0.1");
        Assert.Equal(29, shells.Ammo.CurCountAmmoInCage);
    }
}
