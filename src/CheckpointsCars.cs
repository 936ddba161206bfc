/*
 * Picks one course at random from this object's children and runs its checkpoints in order, one
 * active at a time. Each child is a course, and each child of a course is a checkpoint carrying a
 * TriggerZone. Awake gathers the courses and calls GetNewCourse, which leaves every checkpoint
 * hidden, so ActivateMainCheckPoint must be called to show the first one. Each call to
 * ReachedActiveMainCheckPoint moves currentPoint forward, swaps the visible zone and the arrow
 * target, and raises Finish after the last checkpoint.
 */
using UnityEngine;
using UnityEngine.Events;

public class CheckpointsCars : MonoBehaviour {
    private   Transform[]   points;
    private   Transform[]   courses;
    private   int           currentPoint;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static CheckpointsCars I;

    [HideInInspector]
    public  TriggerZone  MainCheckPoint;
    private Transform    currentCourse;

    public event UnityAction Finish;

    //=============================

    private void Awake() {
        I       = this;
        courses = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++) {
            courses[i] = transform.GetChild(i);
        }
        // Runs here so that points, currentCourse and MainCheckPoint are filled before any other
        // method reads them.
        GetNewCourse();
    }

    public void ActivateMainCheckPoint() {
        MainCheckPoint.gameObject.SetActive(true);
        CheckPointArrow.Instance.AddTarget(MainCheckPoint.gameObject.transform, new Vector3());
    }

    public void DeactivateMainCheckPoint() {
        MainCheckPoint.gameObject.SetActive(false);
    }

    /// <summary>
    /// For a course with 3 checkpoints: 0→1 shows points[1], 1→2 shows points[2], and 2→3 fails the
    /// bound check, so the last zone is hidden and Finish is raised. currentPoint then stays at 3.
    /// </summary>
    public void ReachedActiveMainCheckPoint() {
        currentPoint++;
        if (currentPoint < points.Length) {
            MainCheckPoint.gameObject.SetActive(false);
            CheckPointArrow.Instance.Remove(MainCheckPoint.gameObject.transform);
            MainCheckPoint = points[currentPoint].GetComponent<TriggerZone>();
            ActivateMainCheckPoint();
        }
        else {
            MainCheckPoint.gameObject.SetActive(false);
            CheckPointArrow.Instance.Remove(MainCheckPoint.gameObject.transform);
            if (Finish != null)Finish();
        }
    }

    public Transform GetCurrentCheckpoint()
    {
        return points[currentPoint];
    }

    public bool IsFinish() {
        // Returns true both before the first checkpoint has been reached (0) and after the last
        // one (past the end).
        if (currentPoint >= points.Length || currentPoint == 0) {
            return true;
        }

        return false;
    }

    public void GetNewCourse() {
        // On a repeat pick, currentCourse still holds the previous course, because it is only
        // reassigned below, so that course's checkpoints are switched back on before it is hidden.
        if (points != null) {
            for (int i = 0; i < currentCourse.childCount; i++) {
                points[i].gameObject.SetActive(true);
            }
        }

        currentPoint = 0;
        // The integer overload of Random.Range excludes its upper bound, so any child index from 0
        // to childCount−1 can be picked.
        int courseIndex = Random.Range(0, transform.childCount);
        currentCourse = courses[courseIndex];
        currentCourse.gameObject.SetActive(true);
        for (int i = 0; i < transform.childCount; i++) {
            if (i != courseIndex) {
                courses[i].gameObject.SetActive(false);
            }
        }

        MainCheckPoint = currentCourse.GetChild(0).GetComponent<TriggerZone>();
        // The first checkpoint starts hidden until ActivateMainCheckPoint shows it.
        MainCheckPoint.gameObject.SetActive(false);
        points         = new Transform[currentCourse.childCount];
        for (int i = 0; i < currentCourse.childCount; i++) {
            points[i] = currentCourse.GetChild(i);
            // Later checkpoints stay hidden until ReachedActiveMainCheckPoint reaches each one in
            // turn.
            if (i != 0) {
                points[i].gameObject.SetActive(false);
            }
        }
    }
    //================================================

    public float GetTimeToNextCheckPoint()
    {
        if (currentPoint < points.Length && currentPoint != 0)
        {
            // The distance between the previous and the current checkpoint, divided by 5. For
            // example, 50 units gives 10. Outside the race's middle (currentPoint 0 or past the
            // end) the result is 0.
            return(Vector3.Distance (points[currentPoint - 1].position, points[currentPoint].position) / 5);
        }
        else
        {
            return 0;
        }
    }
}
