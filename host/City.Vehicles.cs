// The city's vehicles: the car and bike prefabs that the catalogue instantiates (game, wrecked),
// the vehicles' visual effects, the traffic spawner with its points, a car parked beside the
// player, the tank with its attack button, the car's HP bar and the bike animation sets.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    const int VehicleLayer = 8;

    static partial void CityVehicles()
    {
        foreach (CarStatsInfo car in StaticDataObjects.Cars.GetData((int)CategoryVehicle.CAR).Items)
        {
            var vehicle = Vehicle<CarInfo, CarDetails>("Car" + car.ID, CategoryVehicle.CAR, car);
            if (car.ID == TankID)
            {
                TankTower(vehicle);
            }
            Resources.Register("Vehicles/Cars/Game/" + car.ID, vehicle);
            Resources.Register("Vehicles/Cars/Wrecked/W_" + car.ID, Wreck("W_" + car.ID));
        }
        foreach (MotoStatsInfo bike in StaticDataObjects.Moto.GetData((int)CategoryVehicle.MOTORCYCLE).Items)
        {
            Resources.Register("Vehicles/Bikes/Game/" + bike.Name, Vehicle<MotoInfo, MotoDetails>(bike.Name, CategoryVehicle.MOTORCYCLE, bike));
            Resources.Register("Vehicles/Bikes/Wrecked/W_" + bike.Name, Wreck("W_" + bike.Name));
        }
        Resources.Register("Vehicles/Cars/VisualEffects/CarEngineFire", Effect("CarEngineFire", true));
        Resources.Register("Vehicles/Cars/VisualEffects/CarEngineSmoke", Effect("CarEngineSmoke", true));
        Resources.Register("Vehicles/Cars/VisualEffects/WheelSlipAsphalt", Effect("WheelSlipAsphalt", false));
        Resources.Register("Game/VisualEffects/Explosion", Effect("Explosion", false));
        Resources.Register("Game/VisualEffects/Sparks", Effect("Sparks", false));

        // Nothing in the scripts assigns the bike animation sets: the scene's data hands them on.
        var clips = new MotoAnimationClips();
        clips.AnimationArrays = new[] { new Animations.AnimationChangers { AnimationClips = new AnimationClip[0] } };
        MotoAnimationClips.I = clips;

        VehiclesTraffic();

        // A car parked beside the player, free to take.
        var parked = Object.Instantiate(StaticDataObjects.Cars.GetPrefab(0, (int)PrefabTypeVehicle.Game), new Vector3(2.5f, 0f, 0f), Quaternion.identity);
        parked.name = "ParkedCar";
        parked.GetComponent<TSTrafficAI>().enabled = false;

        VehiclesTank();

        var hpBar = Child("CarHPBar", GameObject.Find("Canvas"));
        Set(hpBar.AddComponent<CarHPBar>(), "carHPSlider", Child("CarHPSlider", hpBar).AddComponent<Slider>());
    }

    // A vehicle of the catalogue: its info, seats and entrances, life, controller, traffic AI,
    // navigation obstacle, body and effect receiver, on the vehicles' layer.
    static GameObject Vehicle<TInfo, TDetails>(string name, CategoryVehicle category, VehicleStatsInfo stats)
        where TInfo : GroundVehicle where TDetails : VehicleDetails
    {
        var go = new GameObject(name) { layer = VehicleLayer };
        bool car = category == CategoryVehicle.CAR;
        var size = car ? new Vector3(2f, 1.5f, 4.5f) : new Vector3(0.8f, 1.2f, 2f);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0f, size.y / 2f, 0f);
        go.AddComponent<Rigidbody>();
        go.AddComponent<NavMeshObstacle>();
        var info = go.AddComponent<TInfo>();
        info.ID.ID = stats.ID;
        info.ID.Type = (int)category;
        info.VehicleType = category;
        var details = go.AddComponent<TDetails>();
        details.SizeVeh = size;
        details.Body = Child("Body", go).AddComponent<MeshRenderer>();
        details.Entrances = new[] { Point("EntranceLeft", go, new Vector3(-size.x, 0f, 0f)), Point("EntranceRight", go, new Vector3(size.x, 0f, 0f)) };
        if (details is MotoDetails moto)
        {
            moto.SeatF = Point("SeatF", go, new Vector3(0f, 0.8f, 0f));
            moto.SeatR = Point("SeatR", go, new Vector3(0f, 0.8f, -0.5f));
        }
        var life = go.AddComponent<CarLife>();
        life.MaxLifes = stats.MaxHealth;
        life.FirePoint = Point("FirePoint", go, new Vector3(0f, 0.8f, size.z / 2f));
        var controller = go.AddComponent<GtaStyleCarController>();
        controller.MaxSpeed = stats.MaxSpeed;
        controller.Chassis = details.Body.transform;
        controller.p_FrontLeft.WC = Child("WheelFrontLeft", go).AddComponent<WheelCollider>();
        controller.p_FrontRight.WC = Child("WheelFrontRight", go).AddComponent<WheelCollider>();
        go.AddComponent<TSTrafficAI>().maximumSpeed = stats.MaxSpeed / 2f;
        go.AddComponent<VehicleEffectReceiver>();
        return go;
    }

    static Transform Point(string name, GameObject parent, Vector3 local)
    {
        Transform point = Child(name, parent).transform;
        point.localPosition = local;
        return point;
    }

    // A burnt-out vehicle: it burns where it stands.
    static GameObject Wreck(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<BoxCollider>();
        Point("FireMobile", go, Vector3.up);
        go.AddComponent<prilaVan.VehicleWreck>();
        return go;
    }

    // A particle effect: a looping one lasts until it is destroyed, a single one goes when done.
    static GameObject Effect(string name, bool loop)
    {
        var go = new GameObject(name);
        go.AddComponent<ParticleSystem>().loop = loop;
        if (!loop)
        {
            go.AddComponent<AutoDeactiveOrDestroyParticleSystem>().OnlyDeactivate = false;
        }
        return go;
    }

    const int TankID = 19;

    // The tank that the player finds in the city.
    static void VehiclesTank()
    {
        var tank = Object.Instantiate(StaticDataObjects.Cars.GetPrefab(TankID, (int)PrefabTypeVehicle.Game), new Vector3(-10f, 0f, 10f), Quaternion.identity);
        tank.name = "Tank";
        tank.GetComponent<TSTrafficAI>().enabled = false;
        Set(tank.GetComponent<PrilaVan.MoveTowerTank>(), "Kostil_FindPlayerTank", true);

        // The vehicle's attack button, beside the player's attack buttons.
        var attack = GameObject.Find("AttackButtons").GetComponent<UIPointerDownUpElements>();
        var elements = (UIPointerDownUpElements.Element[])typeof(UIPointerDownUpElements).GetField("Elements", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(attack);
        var vehicleButton = new UIPointerDownUpElements.Element { ID = ButtonAttack.Vehicle, Visual = Child("AttackButtonVehicle", attack.gameObject).AddComponent<Image>() };
        Set(attack, "Elements", elements.Append(vehicleButton).ToArray());
    }

    // The tank's tower, turned by the camera, with the cannon at its muzzle.
    static void TankTower(GameObject tank)
    {
        var tower = Child("Tower", tank);
        var muzzle = Point("Muzzle", tower, new Vector3(0f, 1.5f, 4f));
        var cannon = Child("TankCannon", tower).AddComponent<PropertiesWeapon>();
        var view = Child("View", cannon.gameObject).AddComponent<ViewFireArm>();
        Set(view, "settings", new ViewGunSettings { Fire = true });
        var move = tank.AddComponent<PrilaVan.MoveTowerTank>();
        Set(move, "m_Tower", tower.transform);
        Set(move, "m_TowerPivot", tank.transform);
        Set(move, "m_Weapon", cannon);
        Set(move, "m_FirePivot", muzzle);
        Set(move, "m_VI", tank.GetComponent<CarInfo>());
    }

    // The traffic: a spawner keeps a car at each point of its round; the cars drive the round.
    static void VehiclesTraffic()
    {
        var spawner = new GameObject("TrafficSpawner").AddComponent<TSTrafficSpawner>();
        spawner.TrafficCars = new[] { 0, 1, 3, 4, 6, 8, 12, 13 }.Select(id => StaticDataObjects.Cars.GetPrefab(id, (int)PrefabTypeVehicle.Game)).ToArray();
        var corners = new[] { new Vector3(40f, 0f, 40f), new Vector3(40f, 0f, -40f), new Vector3(-40f, 0f, -40f), new Vector3(-40f, 0f, 40f) };
        spawner.SpawnPoints = new Transform[corners.Length];
        for (int i = 0; i < corners.Length; i++)
        {
            spawner.SpawnPoints[i] = Point("TrafficPoint" + i, spawner.gameObject, corners[i]);
        }
    }
}
