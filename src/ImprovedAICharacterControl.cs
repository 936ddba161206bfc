using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Moves the character by its NavMeshAgent to a target: to reach it once, or to keep hunting it.
/// While the AI is active the user's input is off.
/// </summary>
public class ImprovedAICharacterControl : MonoBehaviour
{
    public enum AIStateControl
    {
        NoActive,
        Idle,
        Move
    }

    public event Action WasActive;
    public event Action WasDeactive;
    public event Action WasReachedTarget;
    public event Action WasStopped;

    [NonSerialized] public NavMeshAgent Agent;

    public TypeLinearMove TypeMove = TypeLinearMove.Walk;

    /// <summary>
    /// Keeps following the target instead of stopping when it is reached.
    /// </summary>
    public bool HuntTarget;

    public bool ActiveCheckAgentOnNavmesh = true;

    /// <summary>
    /// While set, the character turns to face it.
    /// </summary>
    [NonSerialized] public Transform RotateTarget;

    [SerializeField] private float walkSpeed = 1.5f;
    [SerializeField] private float runSpeed = 4f;

    private Transform target;
    private Transform thisTrans;
    private Animator anim;

    public AIStateControl State { get; private set; }

    public Transform GetTarget
    {
        get { return target; }
    }

    private void Awake()
    {
        thisTrans = transform;
        Agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    public void Active(bool state)
    {
        if (state == (State != AIStateControl.NoActive))
        {
            return;
        }
        if (state)
        {
            State = target != null ? AIStateControl.Move : AIStateControl.Idle;
            if (WasActive != null)
            {
                WasActive();
            }
        }
        else
        {
            State = AIStateControl.NoActive;
            StopAgent();
            if (WasDeactive != null)
            {
                WasDeactive();
            }
        }
    }

    /// <summary>
    /// Switches the AI on and sends the character to targ; null stops it.
    /// </summary>
    public void SetTarget(Transform targ)
    {
        if (targ == null)
        {
            Stop();
            return;
        }
        target = targ;
        Active(true);
        State = AIStateControl.Move;
    }

    public void SetStoppingDistance(float dist)
    {
        Agent.stoppingDistance = dist;
    }

    /// <summary>
    /// Drops the target and gives control back.
    /// </summary>
    public void Stop()
    {
        target = null;
        StopAgent();
        if (WasStopped != null)
        {
            WasStopped();
        }
        Active(false);
    }

    private void StopAgent()
    {
        if (Agent != null && Agent.enabled)
        {
            Agent.isStopped = true;
        }
        anim.SetFloat(AnimHashes.Z, 0f);
    }

    private void Update()
    {
        if (State == AIStateControl.NoActive)
        {
            return;
        }
        if (RotateTarget != null)
        {
            Vector3 dir = RotateTarget.position - thisTrans.position;
            dir.y = 0f;
            if (dir.sqrMagnitude > 1e-4f)
            {
                thisTrans.rotation = Quaternion.LookRotation(dir, TransEx.V3Up);
            }
        }
        if (State != AIStateControl.Move || !Agent.enabled)
        {
            return;
        }
        Agent.speed = TypeMove == TypeLinearMove.Run ? runSpeed : TypeMove == TypeLinearMove.Walk ? walkSpeed : 0f;
        Agent.isStopped = false;
        Agent.SetDestination(target.position);
        anim.SetFloat(AnimHashes.Z, CommonCharacterInfo.Speed[(int)TypeMove]);
        if (!HuntTarget && (target.position - thisTrans.position).sqrMagnitude <= Agent.stoppingDistance * Agent.stoppingDistance + 0.01f)
        {
            target = null;
            State = AIStateControl.Idle;
            StopAgent();
            if (WasReachedTarget != null)
            {
                WasReachedTarget();
            }
        }
    }
}
