/*
 * Spawns a catalogue vehicle at one of the configured zones and remembers it in that zone.
 */
using UnityEngine;

namespace AreaArchitect
{
    /// <summary>
    /// Creates vehicles from the catalogue in its zones.
    /// </summary>
    public class InteractiveVehicleStore : MonoBehaviour
    {
        public InteractiveCreateZone[] InteractiveZones;

        /// <summary>
        /// zone indexes InteractiveZones directly, so an out-of-range value throws. The new object
        /// replaces whatever was stored in place.Vehicle, and the earlier vehicle is not removed
        /// here.
        /// </summary>
        public GameObject CreateVehicleInZone(int zone, int vehicleID, int category)
        {
            InteractiveCreateZone place = InteractiveZones[zone];
            VehicleInfo vehicle = VehiclesMiscStaticData.CreateVehicle(category, vehicleID, place.Position, place.Qua);
            place.Vehicle = vehicle.GO;
            return place.Vehicle;
        }
    }
}
