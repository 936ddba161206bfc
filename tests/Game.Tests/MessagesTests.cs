using UnityEngine;
using UserMessages;
using Xunit;

public class MessagesTests
{
    [Fact]
    public void APlayerWhoDiesContinuesFreeAfterAnAd()
    {
        City.Start();
        PlayerController.I.ControlCurrency.Money = 500;
        Player.Info.LifeControl.SetDamage(150, true, null);
        Engine.Run(5f);
        Assert.False(Player.Info.LifeControl.isLived);

        Program.Command("click DialogAccept");
        Engine.Run(3f);

        Assert.True(Player.Info.LifeControl.isLived);
        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.Null(GameObject.Find("DialogPanel"));
    }

    [Fact]
    public void TheContinueDialogRunsTheTappedChoiceAndANewOneAbandonsTheOld()
    {
        City.Start();
        int deathAccepted = 0, deathCancelled = 0, failAccepted = 0, failCancelled = 0;

        ControllerUserDialogMessage.I.OnDeathPlayer(() => deathAccepted++, () => deathCancelled++);
        Assert.NotNull(GameObject.Find("DialogPanel"));
        ControllerUserDialogMessage.I.OnMissionFail(() => failAccepted++, () => failCancelled++);
        Assert.Equal(1, deathCancelled);

        Program.Command("click DialogAccept");

        Assert.Null(GameObject.Find("DialogPanel"));
        Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { deathAccepted, deathCancelled, failAccepted, failCancelled });
    }
}
