/*
 * Boarding parents the passenger to the vehicle, disables its AI and hides it; leaving reverses
 * each step.
 */
using UnityEngine;

public class CarPassengers : IPassengersLand
{
    public void PassengersLand(CharacterInfo pass, VehicleInfo veh, int seatNumber)
    {
        // Passing true keeps the passenger's world position while reparenting.
        pass.TF.SetParent(veh.TF, true);
        pass.AI.enabled = false;
        pass.GO.SetActive(false);
    }

    public void PassengersOut(CharacterInfo pass, VehicleInfo veh)
    {
        pass.TF.SetParent(null, true);
        pass.AI.enabled = true;
        pass.GO.SetActive(true);
    }

    public void LandNextFrame(Transform tr, Animator anim)
    {

    }
}
