using UnityEngine;

/// <summary>
/// Creates cars of a given kind in the city.
/// </summary>
public class CarShopController : MonoBehaviour
{
    public static CarShopController Instance;

    void Awake()
    {
        Instance = this;
    }

    public GameObject CreateCar(CarsKinds kind, Vector3 position, Quaternion rotation)
    {
        VehicleInfo vehicle = VehiclesMiscStaticData.CreateVehicle((int)CategoryVehicle.CAR, (int)kind, position, rotation);
        return vehicle != null ? vehicle.gameObject : null;
    }
}
