/*
 * Turns pointer down and up on each element's image into Callback(id, true) and Callback(id,
 * false). Awake puts a Trigger on every Visual, each Trigger forwards to DownTrigger and
 * UpTrigger, and those methods track the element's Held flag and swap its sprite. Held keeps each
 * press paired with its release, so listeners never see two downs in a row or an up without a
 * down.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A set of press buttons. Callback(id, true) comes when one is pressed and Callback(id, false)
/// when it is let go; a pressed button shows its "on" sprite.
/// </summary>
public class UIPointerDownUpElements : MonoBehaviour
{
    [Serializable]
    public class Element
    {
        public int ID;
        public Image Visual;
        public Sprite SpriteOff;
        public Sprite SpriteOn;
        public bool Clickable = true;
        /// <summary>
        /// Press state at runtime; it is not saved with the element.
        /// </summary>
        [NonSerialized] public bool Held;
    }

    /// <summary>
    /// Put on each element's object, it hands the pointer to the set.
    /// </summary>
    public class Trigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UIPointerDownUpElements Owner;
        public int ID;

        public void OnPointerDown(PointerEventData eventData)
        {
            Owner.DownTrigger(ID);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Owner.UpTrigger(ID);
        }
    }

    [SerializeField] private Element[] Elements;

    public event Action<int, bool> Callback;

    public int Count
    {
        get { return Elements.Length; }
    }

    public int[] GetIDS
    {
        get
        {
            // Builds a new array, in element order, on every read.
            int[] ids = new int[Elements.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = Elements[i].ID;
            }
            return ids;
        }
    }

    private void Awake()
    {
        for (int i = 0; i < Elements.Length; i++)
        {
            // The ID is copied here, so changing Element.ID later does not reach the Trigger.
            Trigger trigger = Elements[i].Visual.gameObject.AddComponent<Trigger>();
            trigger.Owner = this;
            trigger.ID = Elements[i].ID;
        }
    }

    /// <summary>
    /// Returns the first element with this ID, or null.
    /// </summary>
    private Element Get(int id)
    {
        for (int i = 0; i < Elements.Length; i++)
        {
            if (Elements[i].ID == id)
            {
                return Elements[i];
            }
        }
        return null;
    }

    public void DownTrigger(int id)
    {
        Element el = Get(id);
        // A button that is not clickable, or is already held, gives no second down.
        if (!el.Clickable || el.Held)
        {
            return;
        }
        el.Held = true;
        el.Visual.sprite = el.SpriteOn;
        if (Callback != null)
        {
            Callback(id, true);
        }
    }

    public void UpTrigger(int id)
    {
        Element el = Get(id);
        // An up without a matching down is ignored, but a held button is still released if it was
        // made unclickable in the meantime.
        if (!el.Held)
        {
            return;
        }
        el.Held = false;
        el.Visual.sprite = el.SpriteOff;
        if (Callback != null)
        {
            Callback(id, false);
        }
    }

    public void ShowVisual(int id, bool state)
    {
        Get(id).Visual.gameObject.SetActive(state);
    }

    public void SetSprites(int id, Sprite spriteOff, Sprite spriteOn)
    {
        Element el = Get(id);
        el.SpriteOff = spriteOff;
        el.SpriteOn = spriteOn;
        // Redraws with the sprite that matches the current press.
        el.Visual.sprite = el.Held ? spriteOn : spriteOff;
    }

    /// <summary>
    /// Sets the sprite shown while the button is not pressed.
    /// </summary>
    public void SetTriggerSprite(int id, Sprite sprite)
    {
        Element el = Get(id);
        el.SpriteOff = sprite;
        // While the button is held, the new sprite waits until release.
        if (!el.Held)
        {
            el.Visual.sprite = sprite;
        }
    }

    public void SetColorTriggerSprite(int id, Color color)
    {
        Get(id).Visual.color = color;
    }

    /// <summary>
    /// Lets go of every button without a callback.
    /// </summary>
    public void SetDefault()
    {
        // Listeners get no up callback for the buttons this releases.
        for (int i = 0; i < Elements.Length; i++)
        {
            Elements[i].Held = false;
            Elements[i].Visual.sprite = Elements[i].SpriteOff;
        }
    }

    public void ActiveClickable(int id, bool state)
    {
        // Does not release a button that is already held.
        Get(id).Clickable = state;
    }

    public void ActiveAllClickable(bool state)
    {
        for (int i = 0; i < Elements.Length; i++)
        {
            Elements[i].Clickable = state;
        }
    }
}
