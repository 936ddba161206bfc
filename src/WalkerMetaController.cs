using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns townspeople on the lanes around the player and despawns those left behind. Each child
/// with an EditorLaneController is a lane, and its children are the lane's points in order. About
/// one walker in copEvery is a cop on patrol.
/// </summary>
public class WalkerMetaController : MonoBehaviour
{
    public static WalkerMetaController I;

    public bool IsSpawningOnDistance = true;
    public bool IsDespawningOnDistance = true;

    [SerializeField] private int maxPeople = 12;
    [SerializeField] private float minSpawnDistance = 20f;
    [SerializeField] private float maxSpawnDistance = 50f;
    [SerializeField] private float despawnDistance = 70f;
    [SerializeField] private float checkPeriod = 1f;
    [SerializeField] private int copEvery = 6;

    private readonly List<GameObject> people = new List<GameObject>();
    private Transform[][] lanes;
    private float timer;

    void Awake()
    {
        I = this;
        // The true argument includes inactive lanes. Only the direct children of a lane become its
        // points.
        EditorLaneController[] found = GetComponentsInChildren<EditorLaneController>(true);
        lanes = new Transform[found.Length][];
        for (int i = 0; i < found.Length; i++)
        {
            Transform lane = found[i].transform;
            lanes[i] = new Transform[lane.childCount];
            for (int j = 0; j < lane.childCount; j++)
            {
                lanes[i][j] = lane.GetChild(j);
            }
        }
    }

    void OnDestroy()
    {
        if (I == this)
            I = null;
    }

    void Update()
    {
        // Frame time accumulates so that both passes run about once per checkPeriod. Resetting to
        // zero drops the leftover time.
        timer += Time.deltaTime;
        if (timer < checkPeriod)
            return;
        timer = 0;

        Transform player = Player.CurrentObjectPlayerControl;
        if (player == null)
            return;

        Despawn(player.position);
        if (IsSpawningOnDistance)
            Spawn(player.position);
    }

    private void Despawn(Vector3 center)
    {
        // The loop runs backwards so that RemoveAt never shifts an entry still to be visited. A
        // destroyed NPC equals null through Unity's operator and is only removed from the list.
        for (int i = people.Count - 1; i >= 0; i--)
        {
            GameObject man = people[i];
            if (man == null)
            {
                people.RemoveAt(i);
                continue;
            }

            bool far = IsDespawningOnDistance && Vector3.Distance(center, man.transform.position) > despawnDistance;
            if (!man.activeSelf || far)
            {
                people.RemoveAt(i);
                Destroy(man);
            }
        }
    }

    private void Spawn(Vector3 center)
    {
        GameObject prefab = PrefabsData.Get("Townsperson");
        GameObject copPrefab = PrefabsData.Get("Cop");
        if (prefab == null)
            return;

        // Each pass tries at most ten random points. A point outside
        // minSpawnDistance..maxSpawnDistance just uses up a try, so with the defaults a point 35
        // away qualifies and one 60 away does not.
        for (int tries = 0; people.Count < maxPeople && tries < 10; tries++)
        {
            Transform point = RandomPoint();
            // Having no lanes, or drawing an empty lane, ends the pass without further tries.
            if (point == null)
                return;

            float dist = Vector3.Distance(center, point.position);
            if (dist < minSpawnDistance || dist > maxSpawnDistance)
                continue;

            // The int overload of Random.Range excludes its upper bound, so with copEvery 6 about
            // one walker in six is a cop. With no Cop prefab, none is.
            bool cop = copPrefab != null && Random.Range(0, copEvery) == 0;
            GameObject man = Instantiate(cop ? copPrefab : prefab, point.position, point.rotation);
            people.Add(man);
            NPC_HumanAI_Controller ctrl = man.GetComponent<NPC_HumanAI_Controller>();
            if (cop)
            {
                man.GetComponent<NPC_HumanAI_Townspeople>().IsCop = true;
                ctrl.fearPoints = AI_NPC_FearPoints.Fear_Never;
            }
            if (ctrl != null)
                ctrl.GoRelevant();
        }
    }

    private Transform RandomPoint()
    {
        if (lanes.Length == 0)
            return null;

        Transform[] lane = lanes[Random.Range(0, lanes.Length)];
        // A lane is picked first, then a point in it, so points on short lanes are drawn more
        // often than points on long ones.
        return lane.Length == 0 ? null : lane[Random.Range(0, lane.Length)];
    }

    /// <summary>
    /// The lane holding the point nearest to pos, with that point's index; null without lanes.
    /// </summary>
    public Transform[] GetNearestLane(Vector3 pos, out int index)
    {
        Transform[] best = null;
        float bestDist = float.MaxValue;
        index = 0;
        for (int i = 0; i < lanes.Length; i++)
        {
            for (int j = 0; j < lanes[i].Length; j++)
            {
                // Squared distances sort in the same order as distances. On a tie the earlier
                // point is kept.
                float dist = (lanes[i][j].position - pos).sqrMagnitude;
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = lanes[i];
                    index = j;
                }
            }
        }
        return best;
    }

    /// <summary>
    /// Takes an NPC back under this controller, for example one that left a stolen car.
    /// </summary>
    public void InsertPeople(GameObject man)
    {
        // Keeps an NPC from counting twice against maxPeople.
        if (!people.Contains(man))
            people.Add(man);
    }

    public void DespawnAll()
    {
        for (int i = 0; i < people.Count; i++)
        {
            if (people[i] != null)
                Destroy(people[i]);
        }
        people.Clear();
    }
}
