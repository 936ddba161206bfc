// Stands in for the Unity engine: components and behaviours.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (value == enabledSelf)
                {
                    return;
                }
                enabledSelf = value;
                if (gameObject.activeInHierarchy && this is MonoBehaviour behaviour)
                {
                    Engine.EnabledChanged(behaviour, value);
                }
            }
        }

        public bool isActiveAndEnabled => enabledSelf && gameObject.activeInHierarchy;
    }
}
