/*
 * Simulates driving into the paint garage by sending OnTriggerEnter with the player's car
 * collider, then closes the dialog and checks the money, the paint colour and the car's life.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PayAndSprayTests
{
    [Fact]
    public void ACarStoppedInTheGarageIsRepaintedForMoneyOrToldThereIsNoMoney()
    {
        City.Start();
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        Engine.Run(1f);
        var car = (CarInfo)Player.Info.GetCarControl.GetCurrentVehicle();
        car.LifeControl.SetDamage(50);
        car.Details.Body.material.color = new Color(0f, 1f, 0f, 1f);
        PlayerController.I.ControlCurrency.Money = 6000;

        GameObject.Find("PayAndSpray").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Engine.Step();
        Program.Command("click DialogCancel");

        // Starting from 6000, the repaint costs 5000 and leaves 1000. It also changes the colour
        // away from green and restores the car's full life.
        Assert.Equal(1000, PlayerController.I.ControlCurrency.Money);
        Assert.NotEqual(new Color(0f, 1f, 0f, 1f), car.Details.Body.material.color);
        Assert.Equal(car.LifeControl.MaxLifes, car.LifeControl.Life);

        GameObject.Find("PayAndSpray").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Engine.Step();
        Program.Command("click DialogCancel");
        Engine.Step();
        Assert.Equal(1000, PlayerController.I.ControlCurrency.Money);
        // With 1000 left, a second visit charges nothing and reports "No money".
        Assert.Equal("No money", GameObject.Find("StoryDialogText").GetComponent<Text>().text);
    }
}
