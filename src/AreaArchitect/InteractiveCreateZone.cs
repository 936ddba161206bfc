using System;
using UnityEngine;

namespace AreaArchitect
{
    /// <summary>
    /// A place where a vehicle is created: its position, rotation and the vehicle made there.
    /// </summary>
    [Serializable]
    public class InteractiveCreateZone
    {
        public int ID;
        public Vector3 Position;
        public Vector3 Center;
        public Vector3 Rotation;
        [NonSerialized] public Quaternion Qua;
        [NonSerialized] public GameObject Vehicle;

        public void SetQua()
        {
            Qua = Quaternion.Euler(Rotation);
        }
    }
}
