/*
 * Steps a mission through its waypoint tasks by the index m_Current. StartMission hooks each
 * task's activation and failure events through per-index delegates kept in arrays, so ClearTarget
 * can later remove the very same delegates. SetCurrent moves the checkpoint arrow from the old
 * task to the new one and restarts m_CheckTimer with the new task's time. Events from any task
 * other than the current one are ignored, and ReturnTo resets tasks when the player is sent back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Base of the story missions: walks m_Tasks in order. An activated task hands over to the next
    /// one, the last one completes the mission, a failed task fails it.
    /// </summary>
    public abstract class IMission : MonoBehaviour
    {
        [SerializeField]
        protected List<SimpleWaypoint> m_Tasks;

        protected MasterTimer m_CheckTimer;

        protected bool IsMissionEnd;

        public Action<bool> OnCompleteMission;
        public Action<GameObject> OnMissionFaled;

        /// <summary>
        /// Equals m_Tasks.Count once every task is done or the mission is cleared, which
        /// GetCurrentTarget turns into null.
        /// </summary>
        private int m_Current;
        private bool m_IsLog;
        private WaypointEvent[] m_Activations;
        private WaypointEvent[] m_Fails;

        public void StartMission()
        {
            m_Current = 0;
            // Built here, so StartMission must run before ClearTarget uses them.
            m_Activations = new WaypointEvent[m_Tasks.Count];
            m_Fails = new WaypointEvent[m_Tasks.Count];

            for (int i = 0; i < m_Tasks.Count; i++)
            {
                // Null slots get no handlers and stay null in the arrays.
                if (m_Tasks[i] == null)
                    continue;

                // Each lambda captures its own copy; capturing i would give every handler the
                // loop's final value.
                int index = i;
                m_Activations[i] = () => TaskActivated(index);
                m_Fails[i] = () => TaskFailed(index);
                m_Tasks[i].OnActivation += m_Activations[i];
                m_Tasks[i].OnFailed += m_Fails[i];
            }

            SetCurrent(0);
        }

        public SimpleWaypoint GetCurrentTarget()
        {
            return m_Current < m_Tasks.Count ? m_Tasks[m_Current] : null;
        }

        public void ClearTarget()
        {
            ShowTarget(false);

            for (int i = 0; i < m_Tasks.Count; i++)
            {
                if (m_Tasks[i] == null)
                    continue;

                m_Tasks[i].OnActivation -= m_Activations[i];
                m_Tasks[i].OnFailed -= m_Fails[i];
            }

            // Moved past the end so late task events no longer match and no arrow is shown.
            m_Current = m_Tasks.Count;
        }

        public void ReturnImportantTarget()
        {
            // Searches back from the current task, clamped to the last one once the mission is
            // past the end; with m_Current 5 and tasks 1 and 4 important, it returns to 4.
            for (int i = Mathf.Min(m_Current, m_Tasks.Count - 1); i >= 0; i--)
            {
                if (m_Tasks[i] != null && m_Tasks[i].IsImportant())
                {
                    ReturnTo(i);
                    return;
                }
            }
        }

        public void ReturnLastTarget()
        {
            if (m_Current > 0)
                ReturnTo(m_Current - 1);
        }

        public void BlockBonusTank(bool state)
        {
            if (BonusesController.Instance != null)
                BonusesController.Instance.BlockBonusPanelByGiftType(GiftType.TANK, state);
        }

        public void SetLog(bool state)
        {
            m_IsLog = state;
        }

        private void ReturnTo(int index)
        {
            // Returning to the current task changes nothing.
            if (index == m_Current)
                return;

            // Resets the target and every task up to the current one: going from 4 back to 2,
            // tasks 2, 3 and 4 lose their activation.
            for (int i = index; i <= m_Current && i < m_Tasks.Count; i++)
            {
                if (m_Tasks[i] != null)
                    m_Tasks[i].SetActivateToFalse();
            }

            SetCurrent(index);
        }

        private void TaskActivated(int index)
        {
            if (index != m_Current)
                return;

            // With three tasks, activating task 2 moves m_Current to 3 and reports completion.
            m_Tasks[index].Deactivate();
            SetCurrent(index + 1);

            if (m_Current >= m_Tasks.Count && OnCompleteMission != null)
                OnCompleteMission(true);
        }

        private void TaskFailed(int index)
        {
            if (index == m_Current && OnMissionFaled != null)
                OnMissionFaled(m_Tasks[index].gameObject);
        }

        private void SetCurrent(int index)
        {
            // Hidden before the index changes, so the old task's arrow is removed rather than the
            // new one's.
            ShowTarget(false);
            m_Current = index;
            ShowTarget(true);

            SimpleWaypoint current = GetCurrentTarget();
            // No current task gives a zero timer.
            float time = current != null ? current.Timer() : 0f;
            m_CheckTimer = new MasterTimer(time, time, 1);

            if (m_IsLog)
                Debug.Log(name + ": task " + m_Current + " of " + m_Tasks.Count);
        }

        private void ShowTarget(bool state)
        {
            SimpleWaypoint current = GetCurrentTarget();
            if (current == null || current.Target() == null)
                return;

            if (state)
                CheckPointArrow.Instance.AddTarget(current.Target());
            else
                CheckPointArrow.Instance.Remove(current.Target());
        }
    }
}
