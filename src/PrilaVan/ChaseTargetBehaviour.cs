namespace PrilaVan
{
    /// <summary>
    /// Sets the character hunting the waypoint's target and reports the chase to the waypoint.
    /// </summary>
    public class ChaseTargetBehaviour : IWaypointBehaviour
    {
        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            if (character.AI.GetTarget != task.Target())
            {
                character.AI.HuntTarget = true;
                character.AI.SetTarget(task.Target());
            }

            task.Check(new ChaseTargetData(task.Target()));
        }
    }
}
