using UnityEngine;

/// <summary>
/// The path as the traffic AI follows it: the first Count points.
/// </summary>
public partial class WayPointsPathData : ITrafficPath
{
    int ITrafficPath.PointsCount { get { return Count; } }

    Vector3 ITrafficPath.PointPosition(int index)
    {
        return Path[index].Position;
    }

    float ITrafficPath.PointMaxSpeed(int index)
    {
        return Path[index].MaxSpeed;
    }
}
