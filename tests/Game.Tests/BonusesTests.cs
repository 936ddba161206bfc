using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusesTests
{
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

        Program.Command("click BonusMoney");
        Engine.Step();
        Assert.Equal(money + 5000, PlayerController.I.ControlCurrency.Money);

        Engine.Run(2f);
        Assert.True(Live("BonusMoney"));
        Program.Command("click BonusMoney");
        Engine.Step();
        Assert.Equal(money + 10000, PlayerController.I.ControlCurrency.Money);
    }

    [Fact]
    public void TheFirstAidBonusHealsALowPlayerAndGivesAHealthyOneAKit()
    {
        City.Start();
        Healther life = Player.Info.LifeControl;
        int kits = StaticData.PD.CountHealthPackage;
        Program.Command("click BonusPlusButton");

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
}
