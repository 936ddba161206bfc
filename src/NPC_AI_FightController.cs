using UnityEngine;

/// <summary>
/// Sets an NPC on a target: its AI runs to the target and hunts it until the fight ends. An armed
/// NPC takes its weapon in hand and fires at the target; an unarmed one punches it within reach.
/// </summary>
public class NPC_AI_FightController
{
    private const float PunchReach = 1.5f;
    private const float ShootDistance = 10f;

    public Transform Target { get; private set; }

    private readonly NPC_HumanAI_Controller ctrl;
    private float stoppingDistance;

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
        stoppingDistance = ai.Agent.stoppingDistance;
        ai.SetStoppingDistance(ctrl.haveWeapon ? ShootDistance : PunchReach - 0.5f);
        ai.SetTarget(target);

        if (ctrl.haveWeapon)
        {
            ctrl.character.Inventory.Weapons.SetCurrentWeapon(ctrl.npcWeapon);
            ctrl.character.CombatControl.Target = target;
            ctrl.character.CombatControl.InputData.Attack = 1;
        }
    }

    /// <summary>
    /// Called while the fight goes on: an armed NPC fires again, an unarmed one next to its target
    /// hits it with its fists.
    /// </summary>
    public void Attack()
    {
        if (Target == null)
            return;

        if (ctrl.haveWeapon)
        {
            ctrl.character.CombatControl.InputData.Attack = 1;
            return;
        }

        if (Vector3.Distance(Target.position, ctrl.CharTF.position) > PunchReach)
            return;

        CharacterInfo victim = Target.GetComponent<CharacterInfo>();
        if (victim != null && victim.LifeControl != null)
            victim.LifeControl.SetDamage(StaticDataObjects.Weapons.GetInfo((int)WeaponsKinds.Fists).Damage, false, ctrl.gameObject, ctrl.character);
    }

    public void ExitFight()
    {
        if (Target == null)
            return;

        Target = null;
        ImprovedAICharacterControl ai = ctrl.character.AI;
        ai.HuntTarget = false;
        ai.SetTarget(null);
        ai.SetStoppingDistance(stoppingDistance);
        ai.TypeMove = TypeLinearMove.Walk;
        ctrl.character.CombatControl.InputData.Attack = 0;
        ctrl.character.CombatControl.Target = null;
    }
}
