using System.Linq;
using UnityEngine;
using Xunit;

public class VehiclesTests
{
    static CarInfo NewCar(int id, Vector3 pos)
    {
        return (CarInfo)VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.CAR, id, pos, Quaternion.identity);
    }

    [Fact]
    public void TheCatalogueShowsStatsAndSpawnsItsVehicles()
    {
        City.Start();

        Stats[] dominator = StaticDataObjects.Cars.ViewStats(7);
        Assert.Equal(new[] { 0.7f, 1f, 0.7f }, dominator.Select(s => s.Value));
        Assert.Equal(0.8125f, StaticDataObjects.Moto.ViewStats(5)[1].Value);

        CarInfo tank = NewCar(19, new Vector3(5f, 0f, 5f));
        Assert.Equal(19, tank.ID.ID);
        Assert.Equal(new Vector3(5f, 0f, 5f), tank.TF.position);
        Assert.False(tank.AI.enabled);
        var bike = (MotoInfo)VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.MOTORCYCLE, 2, Vector3.zero, Quaternion.identity);
        Assert.Equal(CategoryVehicle.MOTORCYCLE, bike.VehicleType);
        Assert.True(VehiclesMiscStaticData.CreateRandomVehicle((int)CategoryVehicle.CAR) is CarInfo);
    }

    [Fact]
    public void ADamagedCarBurnsDownAndLeavesAWreck()
    {
        City.Start();
        CarInfo car = NewCar(0, new Vector3(10f, 0f, 0f));
        Engine.Step();
        CarLife life = car.LifeControl;
        GameObject dead = null;
        life.OnDeath += go => dead = go;

        life.SetDamage(life.MaxLifes * 0.8f);
        Engine.Step();

        Assert.True(life.IsFire);
        Assert.NotNull(GameObject.Find("CarEngineFire(Clone)"));
        Engine.Run(10f);
        Assert.Same(car.GO, dead);
        Assert.False(car.GO.activeSelf);
        Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("W_0(Clone)").transform.position);
    }

    [Fact]
    public void TrafficDrivesItsRoundAndStopsWhenTheMissionsSaySo()
    {
        City.Start();
        Engine.Step();
        TSTrafficAI car = Physics.OverlapSphere(TSTrafficSpawner.I.SpawnPoints[0].position, 1f)[0].GetComponent<TSTrafficAI>();
        Vector3 start = car.transform.position;

        Engine.Run(3f);

        Assert.True(car.carSpeed > 0f);
        Assert.True(Vector3.Distance(start, car.transform.position) > 1f);
        TSTrafficSpawner.I.ActiveAllCars(false, true);
        Assert.False(car.gameObject.activeSelf);
        Engine.Step();
        Assert.False(car.gameObject.activeSelf);
    }
}
