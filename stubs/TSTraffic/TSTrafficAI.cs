// Stands in for the TS Traffic System asset: the AI driver of a traffic car. It drives the car
// itself, along its path of waypoints or after its chase target. Speeds are in km/h.
using UnityEngine;

public class TSTrafficAI : MonoBehaviour
{
    public enum AIMode
    {
        Chaser,
        FollowPath,
        None
    }

    public AIMode behaviorSelector = AIMode.FollowPath;
    public float maximumSpeed = 60;
    public bool isSpeedLimited;
    public bool limitSpeed;
    public float speedLimit = 60;
    /// <summary>The car stops at the last point instead of going round the path again.</summary>
    public bool isNextPointFinal;
    /// <summary>The car waits at the last point instead of going round the path again.</summary>
    public bool doNotReset;
    public float acceleration = 20;
    public float brakePower = 60;
    public float reachDistance = 3;

    public float carSpeed;
    /// <summary>Distance to the point or target driven to.</summary>
    public float _dist;

    private ITrafficPath path;
    private int current;
    private Transform chaseTarget;
    private float brake;

    public AIMode Mode
    {
        get { return behaviorSelector; }
        set { behaviorSelector = value; }
    }

    public void SetChaseTarget(Transform target)
    {
        chaseTarget = target;
    }

    public void SetPath(ITrafficPath newPath)
    {
        path = newPath;
    }

    public int GetCurrentWPPointNum()
    {
        return current;
    }

    public void SetCurrentWPPointNum(int num)
    {
        current = num;
    }

    public int GetPathLength()
    {
        return path == null ? 0 : path.PointsCount;
    }

    public void EmergencyBrake(float force)
    {
        brake = force;
    }

    public void UnBrake()
    {
        brake = 0;
    }

    private void FixedUpdate()
    {
        float dt = Time.deltaTime;
        Vector3 target;
        float top = maximumSpeed;
        if (isSpeedLimited || limitSpeed)
        {
            top = Mathf.Min(top, speedLimit);
        }
        if (behaviorSelector == AIMode.Chaser && chaseTarget != null)
        {
            target = chaseTarget.position;
        }
        else if (behaviorSelector == AIMode.FollowPath && path != null && current < path.PointsCount)
        {
            target = path.PointPosition(current);
            if (path.PointMaxSpeed(current) > 0)
            {
                top = Mathf.Min(top, path.PointMaxSpeed(current));
            }
        }
        else
        {
            carSpeed = 0;
            return;
        }

        carSpeed = brake > 0 ? System.Math.Max(0, carSpeed - brake * brakePower * dt) : Mathf.Min(top, carSpeed + acceleration * dt);
        Vector3 to = target - transform.position;
        to.y = 0;
        _dist = to.magnitude;
        if (_dist > 0.01f)
        {
            transform.rotation = Quaternion.LookRotation(to);
            transform.position += to / _dist * Mathf.Min(_dist, carSpeed / 3.6f * dt);
        }
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.velocity = transform.forward * carSpeed / 3.6f;
        }

        if (behaviorSelector == AIMode.FollowPath && _dist < reachDistance)
        {
            if (current + 1 < path.PointsCount)
            {
                current++;
            }
            else if (!isNextPointFinal && !doNotReset)
            {
                current = 0;
            }
            else
            {
                carSpeed = 0;
            }
        }
    }
}
