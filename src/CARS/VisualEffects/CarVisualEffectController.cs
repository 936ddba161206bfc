/*
 * Helpers set the prefab name where needed and pass the parameters to AddGO, returning the
 * GameObject it gives back.
 */
using UnityEngine;

namespace CARS.VisualEffects
{
    public class CarVisualEffectController : VisualEffectController
    {
        public const string fire = "CarEngineFire";
        public const string smoke = "CarEngineSmoke";

        public const string wheelSlipAsphalt = "wheelSlipAsphalt";
        public const string wheelSlipSand = "wheelSlipSand";

        /// <summary>
        /// Leaves dp.namePrefab as the caller set it, such as one of the wheel slip names above.
        /// </summary>
        public static GameObject AddWheelEffect(DefaultParameters dp)
        {
            return AddGO(dp);
        }

        public static GameObject AddFire(DefaultParameters dp, bool useDmg = false)
        {
            // Replaces any prefab name the caller set.
            dp.namePrefab = fire;
            return AddGO(dp);
        }

        public static GameObject AddSmoke(DefaultParameters dp)
        {
            dp.namePrefab = smoke;
            return AddGO(dp);
        }
    }
}
