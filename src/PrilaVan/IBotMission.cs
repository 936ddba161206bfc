using System.Collections.Generic;
using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Drives a character through m_Tasks in order: each frame the character acts on the current
    /// waypoint, and an activated waypoint hands over to the next.
    /// </summary>
    public class IBotMission : MonoBehaviour
    {
        [SerializeField]
        protected CharacterInfo m_Character;

        [SerializeField]
        protected List<SimpleWaypoint> m_Tasks;

        private int m_Current;

        protected virtual void Start()
        {
            for (int i = 0; i < m_Tasks.Count; i++)
            {
                int index = i;
                m_Tasks[i].OnActivation += () =>
                {
                    if (index == m_Current)
                        m_Current++;
                };
            }
        }

        protected virtual void Update()
        {
            if (m_Current < m_Tasks.Count)
                WrapperWaipointToBehaviour.DoAction(m_Character, m_Tasks[m_Current]);
        }
    }
}
