using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// An object that a waypoint or a mission works with, spawned as a child of this one.
    /// </summary>
    public abstract class IObjectForWaypoint : MonoBehaviour
    {
        public abstract GameObject Get();

        public abstract void Spawn();

        public abstract void Despawn();
    }
}
