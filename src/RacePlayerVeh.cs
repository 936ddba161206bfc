using System;
using UnityEngine;

/// <summary>
/// The player's race car: follows its progress along the race path, moves the checkpoint marker
/// to the next point and counts the laps left.
/// </summary>
public class RacePlayerVeh : MonoBehaviour
{
    private const float DefaultRadius = 10f;

    public event Action<Transform> Change;
    public event Action End;

    public int Cicles;
    public int curP;
    /// <summary>
    /// Squared distance to the next checkpoint, as the rivals' distances are ranked.
    /// </summary>
    public float dist;

    private WayPointsPathData path;
    private Transform checkPoint;

    public void Init(WayPointsPathData racePath, int laps, Transform marker)
    {
        path = racePath;
        Cicles = laps;
        curP = 0;
        checkPoint = marker;
        SetPoint();
    }

    void Update()
    {
        if (path == null || Cicles <= 0 || !RaceController.I.RaceNow)
            return;

        WayPointsData point = path.Path[curP];
        float radius = point.RadiusCheckPoint > 0 ? point.RadiusCheckPoint : DefaultRadius;
        dist = (point.Position - transform.position).sqrMagnitude;
        if (dist > radius * radius)
            return;

        curP++;
        if (curP >= path.Path.Length)
        {
            curP = 0;
            Cicles--;
            if (Cicles <= 0)
            {
                checkPoint.gameObject.SetActive(false);
                if (End != null)
                    End();
                return;
            }
        }
        SetPoint();
    }

    private void SetPoint()
    {
        checkPoint.position = path.Path[curP].Position;
        checkPoint.gameObject.SetActive(true);
        if (Change != null)
            Change(checkPoint);
    }
}
