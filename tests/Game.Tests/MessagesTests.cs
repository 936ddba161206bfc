using UnityEngine;
using UserMessages;
using Xunit;

public class MessagesTests
{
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
