/*
 * After SetStart, activates the listed IBotMission objects in list order, one each time the
 * MasterTimer built from m_Timer ticks.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrilaVan;

namespace PrilaVan
{
    public class SpawnerMiniMission : MonoBehaviour
    {
        [SerializeField] List<IBotMission> m_Missions;
        bool IsStart;
        int m_Index;
        MasterTimer m_MTTimer;
        [SerializeField] float m_Timer;

        void Start()
        {
            m_MTTimer = new MasterTimer(m_Timer, m_Timer, 1);
        }

        public void SetStart()
        {
            IsStart = true;
        }

        void Update()
        {
            if (!IsStart) return;
            if (m_MTTimer.Tick())
            {
                // Once every mission is active, the timer keeps ticking and resetting but nothing
                // more happens.
                if (m_Index < m_Missions.Count)
                {
                    m_Missions[m_Index++].gameObject.SetActive(true);
                }
                m_MTTimer.SetTimerToMax();
            }
        }
    }
}
