/*
 * Wraps a multi-button pointer element as the attack control. It records which of the element's
 * buttons are held and reports whether any is still held, and it swaps the released and pressed
 * sprites between hand, shoot and melee sets. Awake must run first, because it sizes the
 * held-state array from Button.Count and subscribes to Button's callback. The setters without an
 * id change every button and are cached in innerState, while the id-based ones change a single
 * button. Active and ShowButton toggle visibility and move a None state back to Shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAttack : MonoBehaviour
{
    /// <summary>
    /// Other code passes these indices as the id argument to ShowButton and SetSprites; for
    /// example, SniperRifleControl passes Sniper to show that button.
    /// </summary>
    public const int Char = 0;
    public const int Sniper = 1;
    public const int Vehicle = 2;

    [SerializeField] private UIPointerDownUpElements Button;

    public Sprite HandsOn;
    public Sprite HandsOff;

    public Sprite ShootOn;
    public Sprite ShootOff;

    public Sprite MeleeOn;
    public Sprite MeleeOff;

    enum State
    {
        None,
        Hands,
        Shoot,
        Melee,
        // Shown with the sprites it had, as at the start and after Active(true) or ShowButton.
        Shown,
    }
    State innerState = State.Shown;

    public event Action<int, bool> Callback;

    int[] ids;
    /// <summary>
    /// Fetches the id list from Button on first use, so the helpers also work if they are called
    /// before Awake.
    /// </summary>
    int[] IDs
    {
        get
        {
            if (ids == null)
            {
                ids = Button.GetIDS;
            }
            return ids;
        }
    }

    /// <summary>
    /// Holds one flag per button, index-aligned with IDs, and each flag is true while that button
    /// is pressed.
    /// </summary>
    private bool[] clicksButtonAttack;

    private void Awake()
    {
        clicksButtonAttack = new bool[Button.Count];

        Button.Callback += OnCallBack;

        if (ids == null)
        {
            ids = Button.GetIDS;
        }
    }
    /// <summary>
    /// Marks the slot matching id, then ORs all flags, so the event reports held while any button
    /// is down. For example, pressing button 1 and then releasing button 0 still sends true. An id
    /// missing from IDs changes no flag but still fires Callback.
    /// </summary>
    private void OnCallBack(int id, bool state)
    {
        for (int i = 0; i < IDs.Length; i++)
        {
            if (id == IDs[i])
            {
                clicksButtonAttack[i] = state;
            }
        }

        bool anyHeld = false;
        for (int i = 0; i < clicksButtonAttack.Length; i++)
        {
            anyHeld = anyHeld || clicksButtonAttack[i];
        }

        if (Callback != null)
            Callback(id, anyHeld);
    }

    private void InnerShowVisual(bool state)
    {
        for (int i = 0; i < IDs.Length; i++)
        {
            Button.ShowVisual(IDs[i], state);
        }
    }
    private void InnerShowVisualAndChangeSprite(bool state, Sprite off, Sprite on)
    {
        for (int i = 0; i < IDs.Length; i++)
        {
            Button.ShowVisual(IDs[i], state);
            Button.SetSprites(IDs[i], off, on);
        }
    }
    private void InnerChangeSprite(Sprite off, Sprite on)
    {
        for (int i = 0; i < IDs.Length; i++)
        {
            Button.SetSprites(IDs[i], off, on);
        }
    }
    /// <summary>
    /// Here id is an index into IDs, whereas the public SetSprites passes its id straight to
    /// Button.
    /// </summary>
    private void InnerChangeSprite(int id, Sprite off, Sprite on)
    {
        Button.SetSprites(IDs[id], off, on);
    }

    public void SetSprites(int id, Sprite spriteOff, Sprite spriteOn)
    {
        Button.SetSprites(id, spriteOff, spriteOn);
    }

    /// <summary>
    /// Clears only the held flags; sprites and visibility stay as they are.
    /// </summary>
    public void SetDefault()
    {
        for (int i = 0; i < clicksButtonAttack.Length; i++)
        {
            clicksButtonAttack[i] = false;
        }
    }

    public void Active(bool state)
    {
        InnerShowVisual(state);
        if (state && innerState == State.None)
            innerState = State.Shown;
        // Showing or hiding also resets the underlying element through its own SetDefault.
        Button.SetDefault();
    }
    public void ShowButton(int id, bool state)
    {
        Button.ShowVisual(id, state);
        if (state && innerState == State.None)
            innerState = State.Shown;
    }
    public void Clickable(int id, bool state)
    {
        Button.ActiveClickable(id, state);
    }
    public void ClickableAll(bool state)
    {
        Button.ActiveAllClickable(state);
    }
    public void SetHand(int id)
    {
        InnerChangeSprite(id, HandsOff, HandsOn);
    }
    public void SetMelee(int id)
    {
        InnerChangeSprite(id, MeleeOff, MeleeOn);
    }
    public void SetShoot(int id)
    {
        InnerChangeSprite(id, ShootOff, ShootOn);
    }
    public void SetNone()
    {
        // innerState caches the last parameterless choice, or Shown. The per-id setters and
        // SetSprites do not update it, so a later call for the same state returns early.
        if (innerState == State.None)
            return;

        innerState = State.None;
        InnerShowVisual(false);
    }
    public void SetHand()
    {
        if (innerState == State.Hands)
            return;

        innerState = State.Hands;
        InnerChangeSprite(HandsOff, HandsOn);
    }
    public void SetMelee()
    {
        if (innerState == State.Melee)
            return;

        innerState = State.Melee;
        InnerChangeSprite(MeleeOff, MeleeOn);
    }
    public void SetShoot()
    {
        if (innerState == State.Shoot)
            return;

        innerState = State.Shoot;
        InnerChangeSprite(ShootOff, ShootOn);
    }

}
