/*
 * Shows a health slider for one watched car while the player is driving that car. WatchCar
 * subscribes to the car's CarLife events and activates the bar, and UnwatchCar removes the
 * handlers and hides it. The watched car is held in static fields, so only the first instance is
 * used and later ones disable themselves in Awake. Update runs only while the bar's GameObject is
 * active, so hiding it also stops the checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarHPBar : MonoBehaviour
{
    public static CarHPBar Instance;

    [SerializeField] private Slider carHPSlider;

    private static GameObject car;
    private static CarLife carLife;
    private static VehicleInfo carInfo;

    private static IPassengers carPasInterface;

    void Awake()
    {
        if (!carHPSlider)
        {
            enabled = false;
            return;
        }

        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            enabled = false;
            return;
        }

        // Hidden until WatchCar is called.
        gameObject.SetActive(false);
    }

    void Update()
    {
        CheckCar();
    }

    void CheckCar()
    {
        // Stops watching once the car is gone or inactive.
        if ((!car || !car.activeSelf)) UnwatchCar();
        // The slider object stays visible only while the player's current vehicle is the watched
        // car's VehicleInfo.
        if (Player.Info.GetCarControl.GetCurrentVehicle() != carInfo)
        {
            if (carHPSlider.gameObject.activeSelf)
            {
                carHPSlider.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!carHPSlider.gameObject.activeSelf)
            {
                carHPSlider.gameObject.SetActive(true);
            }
        }
    }

    public void WatchCar(GameObject newCar)
    {
        if (car != newCar)
        {
            // Releases the previous car's handlers before switching. UnwatchCar hides the bar, and
            // the SetActive call below shows it again.
            if (car || carLife)
            {
                UnwatchCar();
            }

            car = newCar;
            carLife = GetCarLife();
            carInfo = GetCarInfo();
            carLife.Change += SetHPBar;
            carLife.OnDeath += UnwatchCarOnDeath;
            if (carHPSlider)
            {
                // Fraction of health left: 30 of 120 gives 0.25.
                carHPSlider.value = (carLife.HealthPoints / carLife.MaxLifes);
            }

            gameObject.SetActive(true);
        }
    }

    public CarLife GetCarLife()
    {
        if (car)
        {
            return car.GetComponent<CarLife>();
        }
        else
        {
            return null;
        }
    }

    public VehicleInfo GetCarInfo()
    {
        if (car)
        {
            return car.GetComponent<VehicleInfo>();
        }
        else
        {
            return null;
        }
    }

    private void UnwatchCarOnDeath(GameObject obj)
    {
        UnwatchCar();
    }

    public void UnwatchCar()
    {
        if (carLife)
        {
            carLife.Change -= SetHPBar;
            carLife.OnDeath -= UnwatchCarOnDeath;
            carLife = null;
            carInfo = null;
        }

        if (car)
        {
            car = null;
        }

        gameObject.SetActive(false);
    }

    private void SetHPBar(object sender, LifeArgs lifeArgs)
    {
        if (carHPSlider)
        {
            carHPSlider.value = lifeArgs.Health.Value / lifeArgs.Health.Max;
        }
    }
}
