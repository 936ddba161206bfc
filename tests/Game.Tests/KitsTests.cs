/*
 * Checks that tapping the health kit refills a wounded player to full HP and spends one of two
 * kits, that a tap at full HP spends none, and that the remaining count is still shown after a
 * restart.
 */
using UnityEngine;
using Xunit;

public class KitsTests
{
    [Fact]
    public void AKitTappedRefillsAndItsCountIsKept()
    {
        City.Start();
        Assert.Null(GameObject.Find("KitHealth"));
        PackagesControl.I.AddPackage(TypePackage.FirstAid, 2);
        Player.Info.LifeControl.HP = 40;

        Program.Command("click KitHealth");

        Assert.Equal(PlayerData.MaxPlayerHealth, Player.Info.LifeControl.HP);
        Assert.Equal(1, StaticData.PD.CountHealthPackage);
        Program.Command("click KitHealth");
        Assert.Equal(1, StaticData.PD.CountHealthPackage);

        Engine.Quit();
        City.Start(false);
        Assert.Equal("1", GameObject.Find("KitHealthCount").GetComponent<UnityEngine.UI.Text>().text);
    }
}
