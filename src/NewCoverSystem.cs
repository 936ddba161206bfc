/*
 * Moves the player between hallway cover points chosen by the mission's node graph. Swipes, or the
 * public Run methods, ask m_Mission for a neighbour, step to it and hand its cover point to RunTo.
 * Update then carries the player toward that point at m_RunSpeed. On arrival it sets the
 * character's cover type and clears the target.
 */
using System;
using UnityEngine;

/// <summary>
/// Runs the player between the hallway's cover points, as the player swipes on the screen: right,
/// left, or down to go back. OnRunning is raised with true when a run starts and with false when the
/// player takes the new cover.
/// </summary>
public class NewCoverSystem : MonoBehaviour
{
    public static NewCoverSystem Instance;

    public event Action<bool> OnRunning;

    [SerializeField] private HallwayMission m_Mission;
    [SerializeField] private MainCharacterHallwayController m_Character;
    [SerializeField] private float m_RunSpeed = 5f;
    [SerializeField] private float m_SwipeLength = 50f;

    private CoverPoint m_Target;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // TouchPad.I must exist when this component is enabled; the handler is removed again on
        // disable.
        TouchPad.I.Swipe += OnSwipe;
    }

    private void OnDisable()
    {
        TouchPad.I.Swipe -= OnSwipe;
    }

    private void OnSwipe(Vector2 move)
    {
        // Shorter swipes are ignored; with length 50, a swipe of (30, -60), about 67 long, counts.
        if (move.magnitude < m_SwipeLength)
            return;

        // The larger axis wins: (30, -60) is vertical and downward, so it runs back, while an
        // upward vertical swipe does nothing.
        if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
        {
            if (move.x > 0f)
                RunRight();
            else
                RunLeft();
        }
        else if (move.y < 0f)
        {
            RunBack();
        }
    }

    public void RunToStart()
    {
        // The mission moves to its start point first, so the run targets that point.
        m_Mission.SetStartPoint();
        RunTo(m_Mission.CurrentCoverPoint);
    }

    public void RunLeft()
    {
        // Each Run method moves only when the mission has that neighbour; otherwise no run starts
        // and no event fires.
        if (m_Mission.CheckLeftNode())
        {
            m_Mission.GoLeftNode();
            RunTo(m_Mission.CurrentCoverPoint);
        }
    }

    public void RunRight()
    {
        if (m_Mission.CheckRightNode())
        {
            m_Mission.GoRightNode();
            RunTo(m_Mission.CurrentCoverPoint);
        }
    }

    public void RunBack()
    {
        if (m_Mission.CheckParentPoint())
        {
            m_Mission.GoBack();
            RunTo(m_Mission.CurrentCoverPoint);
        }
    }

    private void RunTo(CoverPoint point)
    {
        m_Character.SetNormalState();
        // A new run replaces any target still in progress, and OnRunning(true) is raised again
        // without a false in between.
        m_Target = point;
        if (OnRunning != null)
            OnRunning(true);
    }

    private void Update()
    {
        if (m_Target == null)
            return;

        Transform player = Player.Info.TF;
        Vector3 goal = m_Target.selfTransform.position;
        float distance = Vector3.Distance(player.position, goal);
        float step = m_RunSpeed * Time.deltaTime;

        if (distance > step)
        {
            // Lerp by step / distance moves exactly one step: 10 units away with a 0.1 step, t is
            // 0.01.
            player.position = Vector3.Lerp(player.position, goal, step / distance);
        }
        else
        {
            // Snaps onto the point once within one step, so the last frame does not overshoot.
            player.position = goal;
            m_Character.SetCoverType(m_Target.type);
            m_Target = null;
            if (OnRunning != null)
                OnRunning(false);
        }
    }
}
