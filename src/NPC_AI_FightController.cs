using UnityEngine;

/// <summary>
/// Sets an NPC on a target: its AI runs to the target and hunts it until the fight ends.
/// </summary>
public class NPC_AI_FightController
{
    public Transform Target { get; private set; }

    private readonly NPC_HumanAI_Controller ctrl;

    public NPC_AI_FightController(NPC_HumanAI_Controller controller)
    {
        ctrl = controller;
    }

    public void StartFight(Transform target)
    {
        Target = target;
        ImprovedAICharacterControl ai = ctrl.character.AI;
        ai.TypeMove = TypeLinearMove.Run;
        ai.HuntTarget = true;
        ai.SetTarget(target);
    }

    public void ExitFight()
    {
        if (Target == null)
            return;

        Target = null;
        ImprovedAICharacterControl ai = ctrl.character.AI;
        ai.HuntTarget = false;
        ai.SetTarget(null);
        ai.TypeMove = TypeLinearMove.Walk;
    }
}
