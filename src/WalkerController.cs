using UnityEngine;

/// <summary>
/// Walks an NPC from point to point along a lane of WalkerMetaController while enabled.
/// </summary>
public class WalkerController : MonoBehaviour
{
    private const float ReachDistance = 1.5f;

    public TypeLinearMove Move = TypeLinearMove.Walk;

    private CharacterInfo character;
    private Transform[] lane;
    private int point;
    private int direction = 1;
    private bool targetSet;

    void Awake()
    {
        character = GetComponent<CharacterInfo>();
    }

    void OnEnable()
    {
        targetSet = false;
    }

    void OnDisable()
    {
        if (character != null && character.AI != null && character.AI.isActiveAndEnabled)
            character.AI.Stop();
    }

    void Update()
    {
        if (lane == null)
        {
            MoveNearLane();
            if (lane == null)
                return;
        }

        Transform target = lane[point];
        if (!targetSet)
        {
            character.AI.TypeMove = Move;
            character.AI.SetTarget(target);
            targetSet = true;
        }

        Vector3 diff = target.position - transform.position;
        diff.y = 0;
        if (diff.magnitude < ReachDistance)
            NextPoint();
    }

    private void NextPoint()
    {
        int next = point + direction;
        if (next < 0 || next >= lane.Length)
        {
            direction = -direction;
            next = point + direction;
        }
        point = Mathf.Clamp(next, 0, lane.Length - 1);
        targetSet = false;
    }

    /// <summary>
    /// Turns back along the lane.
    /// </summary>
    public void Inverse()
    {
        direction = -direction;
        if (lane != null)
            NextPoint();
    }

    /// <summary>
    /// Takes the lane point nearest to the NPC as the next target, in a random direction.
    /// </summary>
    public void MoveNearLane()
    {
        if (WalkerMetaController.I == null)
            return;

        lane = WalkerMetaController.I.GetNearestLane(transform.position, out point);
        direction = Random.Range(0, 2) == 0 ? -1 : 1;
        targetSet = false;
    }
}
