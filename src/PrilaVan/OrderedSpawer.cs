/*
 * SpawnerForWaypoint with an empty Awake; SpawnerForManyObjects calls its Spawn.
 */
using PrilaVan;
using UnityEngine;

namespace PrilaVan
{
    public class OrderedSpawer : SpawnerForWaypoint
    {
        
        void Awake()
        {
        }
    }
}
