// Stands in for the Unity engine: loading from the Resources folders. No prefab is held yet, so a
// prefab path gives null, as a path that no Resources folder holds does in Unity.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            return null;
        }
    }
}
