// Stands in for the Unity engine: UI graphics. Their state is kept; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Values are only stored. rectTransform is cached on first use, and a RectTransform is added
    /// when the transform is not one.
    /// </summary>
    public class Graphic : UIBehaviour
    {
        RectTransform rect;

        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get
            {
                if (rect == null)
                {
                    rect = transform as RectTransform ?? gameObject.AddComponent<RectTransform>();
                }
                return rect;
            }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}
