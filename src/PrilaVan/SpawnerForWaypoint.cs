using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Spawns m_Prefab as a child at this transform in Awake; Spawn replaces the spawned object with
    /// a fresh one.
    /// </summary>
    public class SpawnerForWaypoint : IObjectForWaypoint
    {
        [SerializeField]
        private GameObject m_Prefab;

        private GameObject m_Object;

        private void Awake()
        {
            Spawn();
        }

        public override GameObject Get()
        {
            return m_Object;
        }

        public override void Spawn()
        {
            Despawn();
            m_Object = Instantiate(m_Prefab, transform.position, transform.rotation);
            m_Object.transform.SetParent(transform);
        }

        public override void Despawn()
        {
            if (m_Object != null)
                Destroy(m_Object);
            m_Object = null;
        }
    }
}
