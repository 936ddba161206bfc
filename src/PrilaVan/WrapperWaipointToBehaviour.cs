/*
 * Maps waypoint task types to behaviour objects that drive a character toward them.
 * WrapperWaipointToBehaviour.DoAction looks up the task's runtime type in a static table built
 * once, and does nothing for unlisted types.
 */
using System.Collections.Generic;

namespace PrilaVan
{
    public class GetInBehaviour : IWaypointBehaviour
    {
        /// <summary>
        /// If the character is already in a different vehicle, they are force-exited first, then
        /// seated in the target's vehicle in any passenger role.
        /// </summary>
        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            if (character.GetCarControl.CharInVehicle &&
                character.GetCarControl.GetCurrentVehicle() != task.Target())
            {
                character.GetCarControl.GetCurrentVehicle()
                    .DetailsVehicle.ExitPass(character.gameObject, MotoVisualRemove.Force, false);
            }

            character.GetCarControl.SeatInVehicle(task.Target().GetComponent<VehicleInfo>(), TypeOfPassengers.NoMatter);
        }
    }

    public class GetOutBehaviour : IWaypointBehaviour
    {
        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            if (character.GetCarControl.CharInVehicle)
            {
                VehicleInfo vech = character.GetCarControl.GetCurrentVehicle();

                ILinkToController<CarInputOutputData> controller = vech.GetComponent<ILinkToController<CarInputOutputData>>();

                // The exit happens only when the vehicle has a controller and reports a speed
                // below 10. Otherwise the call does nothing.
                if (controller != null)
                {
                    if (controller.GetOutput().speed < 10)
                    {
                        character.GetCarControl.GetOutOfVehicle(MotoVisualRemove.Standart, false);
                    }
                }
            }
        }
    }

    public class KillBehaviour : IWaypointBehaviour
    {
        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            // Checks the task before acting. While it is not activated, a character on foot shoots
            // the target and a character in a vehicle does nothing. Once it is activated, shooting
            // stops.
            task.Check(new ChaseTargetData(task.Target()));

            if (!task.IsActivated())
            {
                if (!character.GetCarControl.CharInVehicle)
                {
                    character.GetComponent<MissionAI>().Shoot(task.Target());
                }
            }
            else
            {
                character.GetComponent<MissionAI>().StopShhot();
            }
        }
    }

    public class TriggerBehaviour : IWaypointBehaviour
    {
        public void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            task.Check(null);
        }
    }

    public class WrapperWaipointToBehaviour
    {
        /// <summary>
        /// Several task types share one behaviour class, each key with its own instance.
        /// </summary>
        static Dictionary<System.Type, IWaypointBehaviour> m_Table;

        static WrapperWaipointToBehaviour()
        {
            m_Table = new Dictionary<System.Type, IWaypointBehaviour>()
            {
                { typeof(Destination), new DestinationBehaviour() },
                { typeof(GetIn), new GetInBehaviour() },
                { typeof(GetInWithSpawner), new GetInBehaviour() },
                { typeof(GetInWithSpawnerFast), new GetInBehaviourFast() },
                { typeof(GetOut), new GetOutBehaviour() },
                { typeof(ChaseTarget), new ChaseTargetBehaviour() },
                { typeof(ChasePlayer), new ChaseTargetBehaviour() },
                { typeof(Kill), new KillBehaviour() },
                { typeof(KillWithSpawner), new KillBehaviour() },
                { typeof(Trigger), new TriggerBehaviour() },
            };
        }

        public static void DoAction(CharacterInfo character, SimpleWaypoint task)
        {
            IWaypointBehaviour waypoint;
            
            // The lookup matches the exact runtime type, so a type with no key of its own, derived
            // or not, gets no action.
            if (m_Table.TryGetValue(task.GetType(), out waypoint))
                waypoint.DoAction(character, task);
        }
    }
}
