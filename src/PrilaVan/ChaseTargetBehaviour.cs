namespace PrilaVan
{
    /// <summary>
    /// Sets the character hunting the waypoint's target and reports the chase to the waypoint.
    /// </summary>
    public class ChaseTargetBehaviour : IWaypointBehaviour
    {
        public void DoAction(CharacterInfo m_Character, SimpleWaypoint task)
        {
            if (m_Character.AI.GetTarget != task.Target())
            {
                m_Character.AI.HuntTarget = true;
                m_Character.AI.SetTarget(task.Target());
            }

            task.Check(new ChaseTargetData(task.Target()));
        }
    }
}
