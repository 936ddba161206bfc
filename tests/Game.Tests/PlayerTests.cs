using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void PlayerIsSetUpInTheCity()
    {
        City.Start();
        CharacterInfo info = Player.Info;
        Assert.Same(GameObject.Find("Player"), info.GO);
        Assert.Same(info.TF, Player.CurrentObjectPlayerControl);
        Assert.Same(info.LifeControl, PlayerController.I.ControlHealth.Healther);
        Assert.Equal(100, info.LifeControl.HP);
        Assert.NotNull(info.Inventory.Weapons);
        Assert.Equal(0.6f, GameObject.Find("Head").GetComponent<CharacterLimb>().PercentDamage, 3);
        Assert.Equal(StaticData.PD.Money, PlayerController.I.ControlCurrency.Money);
    }

    [Fact]
    public void JoystickDragRunsThePlayerAndTheCameraFollows()
    {
        City.Start();
        Vector3 start = Player.Info.TF.position;
        Program.Command("drag MoveJoystick 0 100 1");
        Vector3 moved = Player.Info.TF.position - start;
        System.Console.WriteLine("moved " + moved);
        Assert.True(moved.z > 2f);
        Assert.Equal(Player.Info.TF.position, FreeLookCam.I.transform.position);
    }
}
