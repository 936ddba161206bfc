/*
 * Spawns or despawns every IObjectForWaypoint on this object and its active children, either from
 * code or from the inspector context menu. IsSpawned prevents repeated spawn or despawn calls.
 */
using UnityEngine;

namespace PrilaVan
{
    public class SpawnAllSpawners : MonoBehaviour
    {
        private bool IsSpawned = false;

        [ContextMenu("Spawn")]
        public void SpawnAll()
        {
            if (!IsSpawned)
            {
                var wps = gameObject.GetComponentsInChildren<IObjectForWaypoint>();

                foreach (var wp in wps)
                {
                    wp.Spawn();
                }

                IsSpawned = true;
            }
        }

        [ContextMenu("Despawn")]
        public void DespawnAll()
        {
            if (IsSpawned)
            {
                var wps = gameObject.GetComponentsInChildren<IObjectForWaypoint>();

                foreach (var wp in wps)
                {
                    wp.Despawn();
                }

                IsSpawned = false;
            }
        }

        [ContextMenu("DespawnForceChildren")]
        public void DespawnAllChildren()
        {
            // Ignores IsSpawned. It immediately destroys the first child of each spawner, which
            // also works in edit mode, and then marks everything as despawned.
            var wps = GetComponentsInChildren<IObjectForWaypoint>();

            foreach (var wp in wps)
            {
                if (wp.transform.childCount > 0)
                {
                    DestroyImmediate(wp.transform.GetChild(0).gameObject);
                }
            }

            IsSpawned = false;
        }
    }
}
