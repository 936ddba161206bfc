namespace PrilaVan
{
    /// <summary>
    /// Sends the character to the waypoint's target and reports its position to the waypoint.
    /// </summary>
    public class DestinationBehaviour : IWaypointBehaviour
    {
        private readonly DestinationData m_Data = new DestinationData();

        public void DoAction(CharacterInfo m_Character, SimpleWaypoint task)
        {
            if (m_Character.AI.GetTarget != task.Target())
            {
                m_Character.AI.HuntTarget = true;
                m_Character.AI.SetTarget(task.Target());
            }

            task.Check(m_Data.Set(m_Character.TF.position));
        }
    }
}
