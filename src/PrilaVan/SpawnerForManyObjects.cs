/*
 * On Awake, starts a coroutine that calls Spawn on each OrderedSpawer in array order, one per
 * frame.
 */
using System.Collections;
using UnityEngine;
using PrilaVan;

namespace PrilaVan
{
    public class SpawnerForManyObjects : MonoBehaviour
    {
        [SerializeField] OrderedSpawer[] m_Spawners;

        void Awake()
        {
            StartCoroutine(GoSpaners());
        }

        IEnumerator GoSpaners()
        {
            for (int i = 0; i < m_Spawners.Length; i++)
            {
                // The wait comes before each spawn, so even the first one runs a frame later.
                yield return null;
                m_Spawners[i].Spawn();
            }
        }
    }
}
