// Stands in for the Unity engine: navigation. There is no navigation mesh: an agent goes straight
// to its destination at its speed, each frame, and turns to face where it goes.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
        Vector3 target;
        bool hasTarget;

        public NavMeshAgent()
        {
            agents.Add(this);
        }

        public float speed { get; set; } = 3.5f;

        public float stoppingDistance { get; set; }

        public bool isStopped { get; set; }

        public bool updateRotation { get; set; } = true;

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasTarget = true;
            // This always returns true, whereas Unity's returns false when the request fails, such
            // as when the agent is off a NavMesh.
            return true;
        }

        internal static void MoveAll()
        {
            agents.RemoveAll(a => a.destroyed);
            foreach (NavMeshAgent a in agents.ToArray())
            {
                if (!ReferenceEquals(a.gameObject, null) && a.isActiveAndEnabled)
                {
                    a.Move();
                }
            }
        }

        void Move()
        {
            velocity = Vector3.zero;
            Vector3 to = target - transform.position;
            if (!hasTarget || isStopped || to.magnitude <= stoppingDistance)
            {
                return;
            }
            // The agent reaches full speed at once and turns instantly below, whereas Unity's
            // agent obeys acceleration and angularSpeed.
            float step = Mathf.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
            transform.position += to.normalized * step;
            velocity = Time.deltaTime > 0f ? to.normalized * (step / Time.deltaTime) : Vector3.zero;
            if (updateRotation && new Vector3(to.x, 0f, to.z) != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carveOnlyStationary { get; set; } = true;
    }
}
