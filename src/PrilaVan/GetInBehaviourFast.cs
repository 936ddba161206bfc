/*
 * A waypoint behaviour that seats a character straight into the task's target vehicle, first
 * force-ejecting it from any other vehicle; GetInWithSpawnerFast adds nothing to GetInWithSpawner.
 */
using UnityEngine;
using UnityEngine.AI;

namespace PrilaVan
{
	public class GetInBehaviourFast : IWaypointBehaviour
	{
        

        public void DoAction(CharacterInfo character, SimpleWaypoint task)
		{
			if(character.GetCarControl.CharInVehicle && character.GetCarControl.GetCurrentVehicle() != task.Target())
			{
				character.GetCarControl.GetCurrentVehicle().DetailsVehicle.ExitPass(character.gameObject,MotoVisualRemove.Force,false);
			}
			character.GetCarControl.ForceSeatInVehicle(task.Target().GetComponent<VehicleInfo>(), TypeOfPassengers.NoMatter);
		}
    }

    public class GetInWithSpawnerFast : GetInWithSpawner
    {

    }
}
