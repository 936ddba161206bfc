/*
 * Exercises the dialogs and offers that trade an ad for a benefit: continuing after death, only
 * one continue dialog at a time, the low-health refill, the five-star crime offer, and an offer's
 * repeat period. Each test drives a dialog through clicks on its Accept or Cancel button and
 * advances game time to reach the timers.
 */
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
        // Five seconds let the death play out before the continue dialog is accepted.
        Engine.Run(5f);
        Assert.False(Player.Info.LifeControl.isLived);

        Program.Command("click DialogAccept");
        Engine.Run(3f);

        Assert.True(Player.Info.LifeControl.isLived);
        // Money stays at 500, so continuing costs nothing.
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
        // Opening the mission-fail dialog over the death dialog cancels the death choice exactly
        // once.
        Assert.Equal(1, deathCancelled);

        Program.Command("click DialogAccept");

        Assert.Null(GameObject.Find("DialogPanel"));
        // Only the fail dialog's accept runs, giving the counts 0, 1, 1, 0.
        Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { deathAccepted, deathCancelled, failAccepted, failCancelled });

        // A second message manager removes itself and leaves the first one working.
        new GameObject("UserMessages2").AddComponent<ManagerUserMessages>();
        Engine.Step();
        ControllerUserDialogMessage.I.OnDeathPlayer(() => deathAccepted++, () => deathCancelled++);
        Program.Command("click DialogAccept");
        Assert.Equal(1, deathAccepted);
    }

    [Fact]
    public void LowHealthOffersAFullRefillForAnAdOrIsCancelled()
    {
        City.Start();
        Healther life = Player.Info.LifeControl;

        life.SetDamage(75, true, null);
        Assert.NotNull(GameObject.Find("DialogPanel"));
        Program.Command("click DialogAccept");
        Engine.Step();
        Assert.Equal(PlayerData.MaxPlayerHealth, life.HP);
        Assert.Null(GameObject.Find("DialogPanel"));

        life.SetDamage(75, true, null);
        // A second hit straight away shows no dialog. After 31 seconds, a hit of 5 brings the
        // offer back.
        Assert.Null(GameObject.Find("DialogPanel"));
        Engine.Run(31f);
        life.SetDamage(5, true, null);
        Program.Command("click DialogCancel");
        Engine.Step();
        // Cancelling keeps the damage: 100 - 75 - 5 = 20.
        Assert.Equal(20, life.HP);
        Assert.Null(GameObject.Find("DialogPanel"));
    }

    [Fact]
    public void FiveStarsHeldTenSecondsOfferToClearTheCrimeForAnAd()
    {
        City.Start();
        ControllerMiscPolice.I.Stars = 5;
        // HP is reset every half second so the player stays alive under the wanted level. Nineteen
        // steps reach 9.5 seconds with no offer, and one more second passes the ten-second mark.
        for (int i = 0; i < 19; i++)
        {
            Assert.Null(GameObject.Find("OfferPanel"));
            Player.Info.LifeControl.HP = PlayerData.MaxPlayerHealth;
            Engine.Run(0.5f);
        }
        Engine.Run(1f);
        Assert.NotNull(GameObject.Find("OfferRemoveCrimeLevel"));

        Program.Command("click OfferAccept");
        Engine.Step();
        Assert.Equal(0, ControllerMiscPolice.I.Stars);
        Assert.Null(GameObject.Find("OfferPanel"));
    }

    [Fact]
    public void AnOfferOfTheOlderBuilderComesBackAfterItsOwnPeriod()
    {
        City.Start();
        var module = new UserDialogMessage.OfferShowModule { ShowHintMessage = p => { } };
        UserDialogMessage.OfferControl offer = new UserDialogMessage.OffersBuilder(TypeOffer.RepairCar, ShowTypeOffer.Ad, UserDialogMessage.TypeUserMessage.Hint)
            .AddInfo(module).AddPeriod(5f).Build();
        // Show returns true and starts the five-second period, so CanShow stays false until six
        // seconds have run.
        Assert.True(offer.Show());
        Assert.False(offer.CanShow);
        Engine.Run(6f);
        Assert.True(offer.CanShow);
    }
}
