using UnityEngine;

namespace GameMaps
{
    /// <summary>
    /// Shows the icons of the mapped objects on the maps' layer while active. Icons below the set
    /// priority are hidden, but for those always visible.
    /// </summary>
    public class MapObjectController : MonoBehaviour
    {
        public static MapObjectController I;

        /// <summary>Height of the maps' layer, above the city.</summary>
        public float IconHeight = 200;
        public float IconSize = 10;

        private PriorityMapIcon minPriority = PriorityMapIcon.Default;

        private void Awake()
        {
            I = this;
        }

        public void Active(bool state)
        {
            enabled = state;
        }

        public void IconsLessThanPriority(PriorityMapIcon priority)
        {
            minPriority = priority;
        }

        public bool Shows(MappedObject obj)
        {
            return enabled && (obj.isAlwaysVisible || obj.Priority >= minPriority);
        }
    }
}
