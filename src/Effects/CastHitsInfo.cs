using UnityEngine;

namespace Effects
{
    /// <summary>
    /// The hits of one cast on the layers of its mask; the first count entries of Hits are valid.
    /// </summary>
    public class CastHitsInfo
    {
        public RaycastHit[] Hits = new RaycastHit[0];
        public int count;
        public bool InstantlyBullet;

        private readonly int layerMask;

        public CastHitsInfo(int layerMask)
        {
            this.layerMask = layerMask;
        }

        public void CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float distance)
        {
            Hits = Physics.CapsuleCastAll(point1, point2, radius, direction, distance, layerMask);
            count = Hits.Length;
        }

        public void Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            Hits = Physics.RaycastAll(origin, direction, distance, layerMask);
            count = Hits.Length;
        }
    }
}
