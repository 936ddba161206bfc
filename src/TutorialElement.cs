/*
 * Wraps a tutorial target: a button, an optional animation component and a selectable element.
 * Missing references are filled from components on the same object in Awake. SetForeground starts
 * or stops the highlight animation. SetCallback and RemoveCallback attach the tutorial's step
 * handler to the button's click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TutorialElement : MonoBehaviour
{
    [Header("TutorialElement objects:")]
    public Button SelfButton;
    public TutorialAnimations AnimatedComponent;
    public SelectElementByClick ButtonElement;

    void Awake()
    {
        if (!SelfButton)
        {
            SelfButton = GetComponent<Button>();
        }
        if(!ButtonElement)
        {
            ButtonElement = GetComponent<SelectElementByClick>();
        }
        if(!AnimatedComponent)
        {
            AnimatedComponent = GetComponent<TutorialAnimations>();
        }
        // Starting un-highlighted means no tutorial animation shows until a step activates this
        // element.
        SetForeground(false);
    }

    public void SetForeground(bool active, AnimationsInCanvas.TypeAnimation typeAnimation = AnimationsInCanvas.TypeAnimation.SwipeImage)
    {
        if (AnimatedComponent)
        {
            if (active)
            {
                // Both speeds are fixed at 0.5 on each activation, overriding whatever was set
                // before.
                AnimatedComponent.SpeedPlayAnim = AnimatedComponent.SpeedBetweenAnim = 0.5f;
                AnimatedComponent.TA = typeAnimation;

                if (!AnimatedComponent.enabled)
                {
                    AnimatedComponent.enabled = true;
                }
                // PlayAnim is only called directly when PlayOnEnable is off.
                if(!AnimatedComponent.PlayOnEnable)
                {
                    AnimatedComponent.PlayAnim();
                }
            }
            else
            {
                // Deactivation stops the animation but leaves the component enabled.
                AnimatedComponent.StopAnim();
            }
        }
    }


    public void SetCallback(UnityAction action)
    {
        // The button is looked up again here, since SetCallback may be called before Awake has
        // run.
        if (!SelfButton)
        {
            SelfButton = GetComponent<Button>();
        }
        if (SelfButton)
        {
            SelfButton.onClick.AddListener(action);
        }
    }

    public void RemoveCallback(UnityAction action)
    {
        if (SelfButton)
        {
            // RemoveListener only affects the same delegate passed to SetCallback, so callers must
            // pass the same method.
            SelfButton.onClick.RemoveListener(action);
        }
    }
}
