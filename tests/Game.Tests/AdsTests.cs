/*
 * Drives the ad layer through the boot scene and the stepped engine. It checks the init line
 * written to the console and that an ad reports its result on a later frame, then refuses new
 * requests during its cooldown. It also checks that a rewarded video closed unfinished gives false
 * and that abandoning a side mission shows exactly one ad. Each test starts the city afresh with
 * City.Start and moves time with Engine.Step or Engine.Run.
 */
using System;
using System.IO;
using Advertising;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void TheBootSceneInitialisesTheAdsWithTheKeptConsent()
    {
        // The init line can only be seen as console text, so Console.Out is swapped for a
        // StringWriter around the start. The finally restores the old writer even if Start throws,
        // so later tests still print normally.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            City.Start();
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Appodeal: initialize 17, consent True", output.ToString());
        Assert.True(AdCernel.IsLoadedRewardVideo());
        Assert.True(AdCernel.IsLoadedInterstitial());
        Assert.NotNull(GameObject.Find("InitAdCernel"));
    }

    [Fact]
    public void AnAdRewardsOnFinishThenWaitsOutItsCooldownAndComesByItselfLater()
    {
        City.Start();
        bool? first = null, refused = null, later = null;

        Assert.True(AdGenerator.Static_ShowAnyAD(false, 1, r => first = r));
        Engine.Step();
        Assert.True(first);

        // A request made at once is refused without any step: the call returns false and the
        // callback has already received false.
        Assert.False(AdGenerator.Static_ShowAnyAD(false, 1, r => refused = r));
        Assert.False(refused);

        // 32 seconds of engine time clear the cooldown that refused the second request, so a
        // request with the other argument is accepted again.
        Engine.Run(32f);
        Assert.True(AdGenerator.Static_ShowAnyAD(false, 0, r => later = r));
        Engine.Step();
        Assert.True(later);

        // Over the next 302 seconds exactly one ad shows with no request. The handler is on a
        // static event, so the finally removes it to keep a failing run from leaving a subscriber
        // behind for later tests.
        int shown = 0;
        Action<AdCernel.StateInfo> count = s => { if (s.StateAdvert == AdCernel.StateAdvert.Showing) shown++; };
        AdCernel.ChangeState += count;
        try
        {
            Engine.Run(302f);
        }
        finally
        {
            AdCernel.ChangeState -= count;
        }
        Assert.Equal(1, shown);
    }

    [Fact]
    public void ARewardedVideoClosedUnfinishedAtOnceIsSkippedWithoutReward()
    {
        City.Start();
        bool? result = null;
        // Clearing the callbacks lets the test deliver the close event itself, with finished
        // false. The finally installs a fresh listener again.
        Appodeal.setRewardedVideoCallbacks(null);
        try
        {
            Assert.True(AdGenerator.Static_ShowRewardVideo(true, r => result = r));
            ((IRewardedVideoAdListener)new AdCallbackForAppodeal()).onRewardedVideoClosed(false);
            Engine.Step();
        }
        finally
        {
            Appodeal.setRewardedVideoCallbacks(new AdCallbackForAppodeal());
        }

        Assert.False(result);
        Assert.False(AdGenerator.Static_ShowInterstitial());
    }

    [Fact]
    public void AnAbandonedSideMissionShowsAnAdButAStartedOneDoesNot()
    {
        City.Start();
        int shown = 0;
        Action<AdCernel.StateInfo> count = s => { if (s.StateAdvert == AdCernel.StateAdvert.Showing) shown++; };
        AdCernel.ChangeState += count;
        try
        {
            // Entering the quest giver's trigger and accepting starts the side mission, which
            // shows no ad. Skipping it from the task list is what raises the single Showing state.
            GameObject.Find("QuestGiver3").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
            Program.Command("click QuestGiverAccept");
            Engine.Step();
            Assert.Equal(0, shown);
            Program.Command("click TasksButton");
            Program.Command("click TaskSkip");
            Engine.Step();
            Assert.Equal(1, shown);
        }
        finally
        {
            AdCernel.ChangeState -= count;
        }
    }
}
