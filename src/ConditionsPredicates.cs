/*
 * Static checks that take a sender GameObject and say whether it is the living player, the
 * player's vehicle, or either; each check first requires PlayerController.Can and a living
 * PlayerTarget.
 */
using UnityEngine;

public class ConditionsPredicates : MonoBehaviour
{
    public static bool ConditionsEnterPlayerVehicle (GameObject sender)
    {
        var controller = PlayerController.I;
        return PlayerController.Can &&  controller.VehicleControl.IsPlayerVehicle(sender) && controller.PlayerTarget.LifeControl.isLived;
    }

    public static bool ConditionsEnterPlayer (GameObject sender)
    {
        var controller = PlayerController.I;
        // The player object on foot only counts while CharInVehicle is false, so this check fails
        // for a player who is seated in a vehicle.
        return PlayerController.Can && controller.PlayerTarget.GO == sender && controller.PlayerTarget.GetCarControl.CharInVehicle == false && controller.PlayerTarget.LifeControl.isLived;
    }
    
    public static bool ConditionsEnterPlayerOrPlayerVehicle (GameObject sender)
    {
        var controller = PlayerController.I;
        return PlayerController.Can && (controller.PlayerTarget.GO == sender ||  controller.VehicleControl.IsPlayerVehicle(sender)) && controller.PlayerTarget.LifeControl.isLived;
    }
}
