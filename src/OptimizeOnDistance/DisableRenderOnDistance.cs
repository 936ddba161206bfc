using UnityEngine;

namespace OptimizeOnDistance
{
    /// <summary>
    /// Shows the renderers under this object only within m_Distance of the player; a mission
    /// widens it while the player looks far (the sniper scope).
    /// </summary>
    public class DisableRenderOnDistance : MonoBehaviour
    {
        public static DisableRenderOnDistance I;

        [SerializeField] private int m_Level;
        [SerializeField] private int m_Distance = 1;

        private Renderer[] m_Renderers;

        private void Awake()
        {
            I = this;
            m_Renderers = GetComponentsInChildren<Renderer>(true);
        }

        public void ChangeDistance(int level, int distance)
        {
            m_Level = level;
            m_Distance = distance;
        }

        private void Update()
        {
            Vector3 player = Player.CurrentObjectPlayerControl.position;
            float sqrDistance = (float)m_Distance * m_Distance;
            for (int i = 0; i < m_Renderers.Length; i++)
                m_Renderers[i].enabled = (m_Renderers[i].transform.position - player).sqrMagnitude <= sqrDistance;
        }
    }
}
