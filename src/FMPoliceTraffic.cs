/*
 * Keeps police cars around the wanted player, checked every checkPeriod seconds. Each check drops
 * cars that were destroyed or are beyond despawnDistance. It then adds at most one car at
 * spawnDistance, facing the player. Zero stars clears every car through DespawnAll, which other
 * code may also call, along with the static StopSpawn pause.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Police cars: from minStars on, one car per star above minStars - 1 is brought in around the
/// player; cars left far behind are removed, and all of them once the stars are gone.
/// </summary>
public class FMPoliceTraffic : MonoBehaviour
{
    private static FMPoliceTraffic instance;
    private static bool stopSpawn;

    [SerializeField] private int minStars = 2;
    [SerializeField] private float spawnDistance = 60f;
    [SerializeField] private float despawnDistance = 150f;
    [SerializeField] private float checkPeriod = 3f;

    private readonly List<GameObject> cars = new List<GameObject>();
    private float timer;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public static void StopSpawn(bool stop)
    {
        stopSpawn = stop;
    }

    public static void DespawnAll()
    {
        if (instance == null)
            return;

        for (int i = 0; i < instance.cars.Count; i++)
        {
            if (instance.cars[i] != null)
                Destroy(instance.cars[i]);
        }
        instance.cars.Clear();
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < checkPeriod)
            return;
        timer = 0;

        Transform player = Player.CurrentObjectPlayerControl;
        if (player == null)
            return;

        int stars = ControllerMiscPolice.I.Stars;
        // Clearing happens even while spawning is stopped.
        if (stars == 0)
        {
            DespawnAll();
            return;
        }

        for (int i = cars.Count - 1; i >= 0; i--)
        {
            if (cars[i] == null || Vector3.Distance(player.position, cars[i].transform.position) > despawnDistance)
            {
                if (cars[i] != null)
                    Destroy(cars[i]);
                cars.RemoveAt(i);
            }
        }

        // Spawns while the count is at most stars - minStars, so the cap is stars - minStars + 1:
        // with minStars 2 and 4 stars, up to 3 cars. Between zero and minStars no car is added,
        // while existing ones stay until left behind.
        if (stopSpawn || stars < minStars || cars.Count > stars - minStars)
            return;

        GameObject prefab = PrefabsData.Get("PoliceCar");
        if (prefab == null)
            return;

        // A random horizontal heading places the car spawnDistance away, turned toward the player.
        Vector3 dir = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward;
        Vector3 pos = player.position + dir * spawnDistance;
        cars.Add(Instantiate(prefab, pos, Quaternion.LookRotation(player.position - pos)));
    }
}
