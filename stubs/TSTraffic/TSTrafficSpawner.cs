// Stands in for the TS Traffic System asset: the traffic spawner. It keeps one car of its traffic
// at each spawn point; a car that is gone or dead is replaced while the spawner is on.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
    public static TSTrafficSpawner I;

    public GameObject[] TrafficCars = new GameObject[0];
    public Transform[] SpawnPoints = new Transform[0];

    private GameObject[] cars;

    private void Awake()
    {
        I = this;
        cars = new GameObject[SpawnPoints.Length];
    }

    private void Update()
    {
        if (TrafficCars.Length == 0)
        {
            return;
        }
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i] == null || !cars[i].activeSelf)
            {
                if (cars[i] != null)
                {
                    Destroy(cars[i]);
                }
                cars[i] = Instantiate(TrafficCars[Random.Range(0, TrafficCars.Length)], SpawnPoints[i].position, SpawnPoints[i].rotation);
            }
        }
    }

    /// <summary>
    /// Shows or hides every traffic car; with spawner, also turns the spawner on or off.
    /// </summary>
    public void ActiveAllCars(bool state, bool spawner)
    {
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i] != null)
            {
                cars[i].SetActive(state);
            }
        }
        if (spawner)
        {
            enabled = state;
        }
    }
}
