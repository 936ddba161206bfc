// Stands in for Unity Standard Assets' ProtectCameraFromWallClip (in the game's changed form):
// pulls the camera in toward its pivot when something stands between them.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        /// <summary>
        /// The camera never comes closer to the pivot than this.
        /// </summary>
        public float closestDistance = 0.5f;

        public float sphereCastRadius = 0.1f;

        public string dontClipTag = "Player";

        /// <summary>
        /// Units per second at which the camera goes back out once the way is clear.
        /// </summary>
        public float returnSpeed = 5f;

        private Transform cam;
        private Transform pivot;
        private float originalDist;
        private float currentDist;

        private void Awake()
        {
            cam = GetComponentInChildren<Camera>(true).transform;
            pivot = cam.parent;
            ChangeOriginalDist(true);
        }

        /// <summary>
        /// Takes the camera's present distance as the one to keep; with reset the camera goes
        /// straight back to it.
        /// </summary>
        public void ChangeOriginalDist(bool reset)
        {
            originalDist = cam.localPosition.magnitude;
            if (reset)
            {
                currentDist = originalDist;
            }
        }

        private void LateUpdate()
        {
            float targetDist = originalDist;
            Vector3 dir = -pivot.forward;
            RaycastHit[] hits = Physics.SphereCastAll(new Ray(pivot.position, dir), sphereCastRadius, originalDist + sphereCastRadius, ~0, QueryTriggerInteraction.Ignore);
            for (int i = 0; i < hits.Length; i++)
            {
                if (!hits[i].collider.CompareTag(dontClipTag) && hits[i].distance < targetDist)
                {
                    targetDist = hits[i].distance;
                }
            }
            if (targetDist < closestDistance)
            {
                targetDist = closestDistance;
            }
            currentDist = targetDist < currentDist ? targetDist : Mathf.Min(currentDist + returnSpeed * Time.deltaTime, targetDist);
            cam.localPosition = -Vector3.forward * currentDist;
        }
    }
}
