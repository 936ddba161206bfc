/*
 * Draws a sprite icon for this object on the maps, as a separate object it places by hand each
 * LateUpdate. MapObjectController decides whether the icon shows and supplies its height and base
 * size.
 */
using UnityEngine;

namespace GameMaps
{
    /// <summary>
    /// The icon of this object on the maps, kept over it. A scaleable icon grows as the big map
    /// zooms out.
    /// </summary>
    public class MappedObject : MonoBehaviour
    {
        public Sprite Sprite;
        public PriorityMapIcon Priority;
        public bool isAlwaysVisible;
        public bool isMapScaleable;

        private SpriteRenderer icon;

        private void Awake()
        {
            // The icon is not parented to this object, so this component positions, hides and
            // destroys it itself.
            icon = new GameObject(name + " icon").AddComponent<SpriteRenderer>();
        }

        private void LateUpdate()
        {
            MapObjectController maps = MapObjectController.I;
            bool show = maps != null && maps.Shows(this);
            icon.gameObject.SetActive(show);
            if (!show)
            {
                return;
            }
            icon.sprite = Sprite;
            icon.transform.position = new Vector3(transform.position.x, maps.IconHeight, transform.position.z);
            // Scaleable example: IconSize 2 at Zoom 3 gives scale 6; otherwise the scale stays
            // IconSize.
            icon.transform.localScale = Vector3.one * maps.IconSize * (isMapScaleable ? NewMapController.Zoom : 1);
        }

        /// <summary>
        /// LateUpdate stops while disabled, so the icon is hidden here rather than left at its last
        /// place.
        /// </summary>
        private void OnDisable()
        {
            if (icon != null)
            {
                icon.gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            if (icon != null)
            {
                Destroy(icon.gameObject);
            }
        }
    }
}
