/*
 * Groups spawn and despawn settings with working state for objects of type T1 placed at points of
 * type T2. It declares only public fields with defaults and no logic, so other code reads and
 * writes them directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseSpawnObjects<T1, T2>
{
    public int MaxObjects = 10;
    public float MinRadiusSpawn = 30;
    public float MaxRadiusSpawn = 40;
    public float RadiusDespawn = 85;
    public float DespawnTime = 1;
    public float SpawnTime = 10;

    public bool IsSpawningOnDistance = true;
    public bool IsDespawningOnDistance = true;
    public bool IsMultiTimer = true;

    /// <summary>
    /// Stays public so other code can assign it, but Unity's Inspector won't show it.
    /// </summary>
    [HideInInspector]
    public Transform Target;

    public float spawnTimer;
    public float despawnTimer = 1;
    public float sqrLowDist;
    public float sqrHighDist;
    public float sqrDespawnDist;
    public float invSqrDespawnDist;
    public int countPossiblePoints;
    public int OptimizeCountPossiblePoints = 20;
    public int objsMax;
    public int countActiveObjs;
    public int countDeactiveObjs;
    public List<T2> possiblePoints = new List<T2>();
    public List<T1> ActiveObjs = new List<T1>();
    public List<T1> DeactiveObjs = new List<T1>();
    public T1 t_obj;
    public Vector3 tmpV3;
    public Vector3 prevTargPos;
    public Vector3 targetPos;
}
