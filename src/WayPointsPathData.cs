/*
 * Serializable holder of a waypoint data array plus a separate count.
 */
using UnityEngine;
using System;

[Serializable]
public partial class WayPointsPathData {
    public WayPointsData[] Path;
    public int Count;
}
