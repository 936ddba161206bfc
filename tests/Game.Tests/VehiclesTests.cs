/*
 * Drives the vehicle side of the game through a running city scene: each test starts the city,
 * then spawns or finds vehicles, feeds it button and stick commands, and lets frames pass before
 * checking player, camera, UI and vehicle state. GetInParkedCar is the shared start for the tests
 * that need the player already seated in the parked car. Engine.Run and Engine.Step must follow
 * each command whose result is checked, because seating, exiting, burning and driving take effect
 * only as frames run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehiclesTests
{
    static CarInfo NewCar(int id, Vector3 pos)
    {
        // The category is passed as its int value, and the result is cast to CarInfo, so this
        // helper is only for car categories.
        return (CarInfo)VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.CAR, id, pos, Quaternion.identity);
    }

    // The player takes the car parked beside it with the enter button.
    static CarInfo GetInParkedCar()
    {
        City.Start();
        // A second of frames passes before the click so the scene is running when the enter button
        // is pressed, and another afterwards so the seating has happened before the current
        // vehicle is read.
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        Engine.Run(1f);
        return (CarInfo)Player.Info.GetCarControl.GetCurrentVehicle();
    }

    [Fact]
    public void TheCatalogueShowsStatsAndSpawnsItsVehicles()
    {
        City.Start();

        Stats[] dominator = StaticDataObjects.Cars.ViewStats(7);
        // The three stat values for catalogue entry 7 are compared in order, so a change to either
        // the values or their order fails here.
        Assert.Equal(new[] { 0.7f, 1f, 0.7f }, dominator.Select(s => s.Value));
        Assert.Equal(0.8125f, StaticDataObjects.Moto.ViewStats(5)[1].Value);

        CarInfo tank = NewCar(19, new Vector3(5f, 0f, 5f));
        Assert.Equal(19, tank.ID.ID);
        Assert.Equal(new Vector3(5f, 0f, 5f), tank.TF.position);
        // A spawned vehicle is expected to have its AI component off, so it does not drive by
        // itself.
        Assert.False(tank.AI.enabled);
        var bike = (MotoInfo)VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.MOTORCYCLE, 2, Vector3.zero, Quaternion.identity);
        Assert.Equal(CategoryVehicle.MOTORCYCLE, bike.VehicleType);
        Assert.True(VehiclesMiscStaticData.CreateRandomVehicle((int)CategoryVehicle.CAR) is CarInfo);
    }

    [Fact]
    public void TheEnterButtonSeatsThePlayerWithTheCarsButtonsAndLetsItOut()
    {
        CarInfo car = GetInParkedCar();

        Assert.Equal("ParkedCar", car.name);
        Assert.False(Player.Info.GO.activeSelf);
        Assert.Equal(CameraMode.CAR_MODE, CameraSwitcher.Instance.Mode);
        Assert.Same(car.TF, Player.CurrentObjectPlayerControl);
        Assert.Null(GameObject.Find("AimButton"));

        // The same button both enters and exits the car.
        Program.Command("click VehicleButton");
        Engine.Run(1f);

        Assert.False(Player.Info.GetCarControl.CharInVehicle);
        Assert.NotNull(GameObject.Find("AimButton"));
        Assert.True(Player.Info.GO.activeSelf);
        Assert.Equal(CameraMode.THIRD_PERSON, CameraSwitcher.Instance.Mode);
        // After exiting, the car is still the target vehicle, so pressing the button again would
        // take it, and the button stays visible.
        Assert.Same(car, Player.Info.GetCarControl.GetTargetVehicle());
        Assert.True(GameObject.Find("VehicleButton").activeSelf);
    }

    [Fact]
    public void ABikeIsMountedRiddenWithTheStickAndLeft()
    {
        City.Start();
        // The bike is spawned 2 units behind the player's start, close enough for the enter button
        // to find it.
        VehicleInfo bike = VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.MOTORCYCLE, 2, new Vector3(0f, 0f, -2f), Quaternion.identity);
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        // Three seconds are allowed for mounting before the seat and parent are checked.
        Engine.Run(3f);

        Assert.Same(bike, Player.Info.GetCarControl.GetCurrentVehicle());
        Assert.Equal(GetVehicleMode.Seat, Player.Info.GetCarControl.Mode);
        Assert.Equal("SeatF", Player.Info.TF.parent.name);
        Vector3 start = bike.TF.position;
        // The drag is checked as soon as the command returns, so the command itself runs the 2
        // seconds of frames; the ten seconds after it let the bike come to rest before the player
        // gets off.
        Program.Command("drag MoveJoystick 0 100 2");
        Assert.True(Vector3.Distance(start, bike.TF.position) > 5f);
        Engine.Run(10f);

        Program.Command("click VehicleButton");
        Engine.Run(2f);

        Assert.Null(Player.Info.TF.parent);
        // On leaving, the player stands 0.8 units from the bike, compared to three decimal places.
        Assert.Equal(0.8f, Vector3.Distance(bike.TF.position, Player.Info.TF.position), 3);
        Assert.Equal(GetVehicleMode.Detect, Player.Info.GetCarControl.Mode);
        Assert.True(MobileJoystick.I.IsShow);
    }

    [Fact]
    public void TheStickDrivesThePlayersCar()
    {
        CarInfo car = GetInParkedCar();
        Vector3 start = car.TF.position;

        // A drag of 50 sideways and 100 forward gives both speed and a turn: after 2 seconds the
        // speed is above 30, the car has moved over 10 units and its yaw is past 10 degrees.
        Program.Command("drag MoveJoystick 50 100 2");

        Assert.True(car.Controller.Speed > 30f);
        Assert.True(Vector3.Distance(start, car.TF.position) > 10f);
        Assert.True(car.TF.eulerAngles.y > 10f);
        Engine.Run(10f);
        // Ten seconds after the stick is let go the car has come to a full stop.
        Assert.Equal(0f, car.Controller.Speed);
    }

    [Fact]
    public void ADamagedCarBurnsDownThrowsThePlayerOutAndLeavesAWreck()
    {
        CarInfo car = GetInParkedCar();
        CarLife life = car.LifeControl;
        Slider hp = GameObject.Find("CarHPSlider").GetComponent<Slider>();

        // Damage of 80% of the maximum leaves 20%, which the HP slider shows as 0.2 after one
        // frame, and is enough to set the engine on fire.
        life.SetDamage(life.MaxLifes * 0.8f);
        Engine.Step();

        Assert.Equal(0.2f, hp.value, 2);
        Assert.True(life.IsFire);
        Assert.NotNull(GameObject.Find("CarEngineFire(Clone)"));
        // Ten seconds of burning destroy the car: it is deactivated, the player is put out and
        // shown again, the HP bar is removed and a wreck appears at the car's last position.
        Engine.Run(10f);
        Assert.False(car.GO.activeSelf);
        Assert.False(Player.Info.GetCarControl.CharInVehicle);
        Assert.True(Player.Info.GO.activeSelf);
        Assert.Null(GameObject.Find("CarHPBar"));
        Assert.Equal(car.TF.position, GameObject.Find("W_0(Clone)").transform.position);
    }

    [Fact]
    public void OneDamageEffectDealsTheSameHalfOnEachHitOfACar()
    {
        City.Start();
        CarInfo car = NewCar(0, new Vector3(10f, 0f, 10f));
        Engine.Step();
        var receiver = car.GetComponent<VehicleEffectReceiver>();
        var hit = new DamageEffect { Damage = 40f };

        // The same effect object is applied twice; the life drops by 40 in total, so each hit
        // takes half of the 40, and the effect's Damage is left unchanged for reuse.
        receiver.SetEffect(hit, null);
        receiver.SetEffect(hit, null);

        Assert.Equal(car.LifeControl.MaxLifes - 40f, car.LifeControl.Life, 3);
        Assert.Equal(40f, hit.Damage);
    }

    [Fact]
    public void APassengerLetOutOfTheCarNoLongerRidesWithIt()
    {
        CarInfo car = GetInParkedCar();
        Assert.Same(car.TF, Player.Info.TF.parent);

        // As the missions let a character out of its seat.
        car.DetailsVehicle.ExitPass(Player.Info.GO, MotoVisualRemove.Force, false);

        Assert.Null(Player.Info.TF.parent);
        Assert.True(Player.Info.GO.activeSelf);
    }

    [Fact]
    public void TheWaypointsSteerTheCarBackOntoTheirLine()
    {
        City.Start();
        // The car starts 3 units to the side of the waypoint line, which runs along x = 0 in
        // 40-unit steps.
        CarInfo car = NewCar(0, new Vector3(3f, 0f, 0f));
        var path = new Transform[3];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = new GameObject("Waypoint" + i).transform;
            path[i].position = new Vector3(0f, 0f, i * 40f);
        }
        car.gameObject.AddComponent<TestWaypoints>().Points = path;

        Engine.Run(3f);

        // After 3 seconds the car has moved forward along the line and is nearer to it than where
        // it started.
        Assert.True(car.TF.position.z > 5f);
        Assert.True(Mathf.Abs(car.TF.position.x) < 3f);
    }

    [Fact]
    public void TheTanksCannonFiresWhileTheAttackButtonIsHeldAndHitsACarAhead()
    {
        City.Start();
        var tank = GameObject.Find("Tank").GetComponent<CarInfo>();
        IAmmo shells = GameObject.Find("TankCannon").GetComponent<PropertiesWeapon>().Ammo;

        CarInfo car = NewCar(0, tank.TF.position + new Vector3(0f, 0f, 20f));

        // The player is put straight into the tank without the enter button; the call returns true
        // on success.
        Assert.True(PlayerController.I.VehicleControl.ForceSeatInVehicle(tank));
        Engine.Run(1f);
        Assert.Equal(30, shells.Ammo.CurCountAmmoInCage);
        // A tenth of a second on the attack button fires one shell, taking the cage from 30 to 29,
        // and the shell damages the car placed 20 units ahead.
        Program.Command("drag AttackButtonVehicle 0 0 0.1");
        Engine.Run(1f);

        Assert.Same(tank, Player.Info.GetCarControl.GetCurrentVehicle());
        Assert.Equal(29, shells.Ammo.CurCountAmmoInCage);
        Assert.True(car.LifeControl.Life < car.LifeControl.MaxLifes);
    }

    [Fact]
    public void TrafficDrivesItsRoundAndStopsWhenTheMissionsSaySo()
    {
        City.Start();
        Engine.Step();
        // The traffic car is found as the first collider within 1 unit of the first spawn point
        // after one frame, so the spawner must have placed a car there by then.
        TSTrafficAI car = Physics.OverlapSphere(TSTrafficSpawner.I.SpawnPoints[0].position, 1f)[0].GetComponent<TSTrafficAI>();
        Vector3 start = car.transform.position;

        Engine.Run(3f);

        Assert.True(car.carSpeed > 0f);
        Assert.True(Vector3.Distance(start, car.transform.position) > 1f);
        // The cars are switched off at once by this call, and the extra frame checks that nothing
        // switches them back on.
        TSTrafficSpawner.I.ActiveAllCars(false, true);
        Assert.False(car.gameObject.activeSelf);
        Engine.Step();
        Assert.False(car.gameObject.activeSelf);
    }
}
