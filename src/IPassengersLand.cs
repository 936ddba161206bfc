/*
 * Passenger contract: seat a character in a vehicle by seat number, take it out, or land a
 * transform with its animator.
 */
using UnityEngine;

public interface IPassengersLand
{
	void PassengersLand(CharacterInfo pass, VehicleInfo veh, int seatNumber);

	void PassengersOut(CharacterInfo pass, VehicleInfo veh);

	void LandNextFrame(Transform tr, Animator anim);
}
