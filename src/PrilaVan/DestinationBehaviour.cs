namespace PrilaVan
{
    /// <summary>
    /// Sends the character to the waypoint's target and reports its position to the waypoint.
    /// </summary>
    public class DestinationBehaviour : IWaypointBehaviour
    {
        private readonly DestinationData m_Data = new DestinationData();

        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            if (character.AI.GetTarget != task.Target())
            {
                character.AI.HuntTarget = true;
                character.AI.SetTarget(task.Target());
            }

            task.Check(m_Data.Set(character.TF.position));
        }
    }
}
