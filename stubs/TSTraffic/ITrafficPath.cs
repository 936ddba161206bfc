// Stands in for the TS Traffic System asset: the path of waypoints that a traffic AI follows.
using UnityEngine;

public interface ITrafficPath
{
    int PointsCount { get; }

    Vector3 PointPosition(int index);

    /// <summary>The speed limit at the point in km/h, 0 for none.</summary>
    float PointMaxSpeed(int index);
}
