/*
 * Spawns its prefab in Awake at this object's position and rotation, as a child, and exposes it
 * through GetObject, which returns null before Awake.
 */
using UnityEngine;

namespace PrilaVan
{
    public class SimplePrefabSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Prefab;

        private GameObject go;

        private void Awake()
        {
            go = Instantiate(m_Prefab, transform.position, transform.rotation);
            go.transform.SetParent(this.transform);
        }

        public GameObject GetObject()
        {
            return go;
        }
    }
}
