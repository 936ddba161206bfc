// Stands in for the TS Traffic System asset: the traffic spawner. It keeps one car of its traffic
// at each spawn point; a car that is gone or dead is replaced while the spawner is on. The spawn
// points make a round that the cars drive, each from its point to the next.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
    public static TSTrafficSpawner I;

    public GameObject[] TrafficCars = new GameObject[0];
    public Transform[] SpawnPoints = new Transform[0];

    private GameObject[] cars;
    private Round round;

    private class Round : ITrafficPath
    {
        internal Transform[] Points;

        public int PointsCount { get { return Points.Length; } }

        public Vector3 PointPosition(int index)
        {
            return Points[index].position;
        }

        public float PointMaxSpeed(int index)
        {
            return 0;
        }
    }

    private void Awake()
    {
        I = this;
        cars = new GameObject[SpawnPoints.Length];
        round = new Round { Points = SpawnPoints };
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
                TSTrafficAI ai = cars[i].GetComponent<TSTrafficAI>();
                ai.SetPath(round);
                ai.SetCurrentWPPointNum((i + 1) % SpawnPoints.Length);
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
