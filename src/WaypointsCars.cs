/*
 * Splits its children into a main checkpoint (child 0) and waypoints (all other children). The
 * checkpoint stays hidden until ActiveMainCheckPoint shows it and adds it to the arrow, and
 * GetWaypoint picks a waypoint at random.
 */
using UnityEngine;
public class WaypointsCars : MonoBehaviour
{

    Transform[] Waypoints;
    public static WaypointsCars I;

    [HideInInspector] public TriggerZone MainCheckPoint;

    void Awake()
    {
        I = this;
        // главный чекпоинт
        MainCheckPoint = transform.GetChild(0).GetComponent<TriggerZone>();
        MainCheckPoint.gameObject.SetActive(false);
        // Holds every child after the first, so five children give four waypoints. Awake needs at
        // least one child, the checkpoint.
        Waypoints = new Transform[transform.childCount - 1];
        for (int i = 1; i < transform.childCount; i++)
            Waypoints[i - 1] = transform.GetChild(i);

    }

    public void ActiveMainCheckPoint()
    {
        MainCheckPoint.gameObject.SetActive(true);
        CheckPointArrow.Instance.AddTarget(MainCheckPoint.gameObject.transform);
    }

    public void InActiveMainCheckPoint()
    {
        MainCheckPoint.gameObject.SetActive(false);
        CheckPointArrow.Instance.Remove(MainCheckPoint.gameObject.transform);
    }

    public Transform GetWaypoint()
    {
        // Returns null when there are no waypoints.
        return (Waypoints != null && Waypoints.Length > 0) ? Waypoints[Random.Range(0, Waypoints.Length)] : null;
    }

}
