using UnityEngine;
using UnityEngine.AI;

namespace PrilaVan
{
	public class GetInBehaviourFast : IWaypointBehaviour
	{
        

        /// <summary>
        /// A character in a different vehicle is taken out first. Then it is force-seated in the
        /// target's vehicle in any passenger role, even if it is already in that vehicle.
        /// </summary>
        public void DoAction(CharacterInfo m_Character, SimpleWaypoint task)
		{
			if(m_Character.GetCarControl.CharInVehicle && m_Character.GetCarControl.GetCurrentVehicle() != task.Target())
			{
				m_Character.GetCarControl.GetCurrentVehicle().DetailsVehicle.ExitPass(m_Character.gameObject,MotoVisualRemove.Force,false);
			}
			m_Character.GetCarControl.ForceSeatInVehicle(task.Target().GetComponent<VehicleInfo>(), TypeOfPassengers.NoMatter);
		}
    }

    public class GetInWithSpawnerFast : GetInWithSpawner
    {

    }
}
