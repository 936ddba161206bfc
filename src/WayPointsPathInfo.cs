using UnityEngine;

/// <summary>
/// A path laid out in the scene for the traffic AI to drive (TSTrafficAI.SetPath).
/// </summary>
public class WayPointsPathInfo : MonoBehaviour
{
    public WayPointsPathData DataPath;
}
