/*
 * A pickup that, when the player or the player's vehicle enters its trigger, adds a positive Count
 * to the player's gems and then burns itself at once.
 */
using UnityEngine;

public class GemsCash : DropObject
{
    protected override bool ConditionsTakeDropObject(GameObject sender)
    { return ConditionsPredicates.ConditionsEnterPlayerOrPlayerVehicle(sender); }

    protected override void EnterToTrigger(GameObject sender)
    {
        if (Count > 0)
            PlayerController.I.ControlCurrency.Gems += Count;
        InstantBurn();
    }

    protected override void ExitFromTrigger()
    { }
}
