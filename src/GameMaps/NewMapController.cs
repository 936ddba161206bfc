using UnityEngine;

namespace GameMaps
{
    /// <summary>
    /// The big map: an orthographic camera over the city. It opens over the player, showing the
    /// whole city.
    /// </summary>
    public class NewMapController : MonoBehaviour
    {
        private static NewMapController I;

        public GameObject View;
        public Camera MapCamera;
        public float ZoomedSize = 150;
        public float FullSize = 600;

        /// <summary>The camera's size as a multiple of the zoomed size.</summary>
        public static float Zoom { get { return I == null ? 1 : I.MapCamera.orthographicSize / I.ZoomedSize; } }

        private void Awake()
        {
            I = this;
        }

        public void Show(bool state)
        {
            enabled = state;
            View.SetActive(state);
            if (state)
            {
                Vector3 player = Player.CurrentObjectPlayerControl.position;
                MapCamera.transform.position = new Vector3(player.x, MapCamera.transform.position.y, player.z);
                MapCamera.orthographicSize = FullSize;
            }
        }

        public static void SizeToZoomed()
        {
            I.MapCamera.orthographicSize = I.ZoomedSize;
        }
    }
}
