/*
 * Base for UI image animations. PlayAnim stops any running animation, builds the two wait
 * intervals and starts the subclass coroutine that TA selects. Disabling the object stops the
 * animation, and PlayOnEnable restarts it on enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Animates the Target image: TA chooses between swapping sprites (SwipeImage) and flashing
/// between two colours (ImageFlashColor). Subclasses give the two animations.
/// </summary>
public abstract class AnimationsInCanvas : MonoBehaviour
{
    public enum TypeAnimation
    {
        SwipeImage,
        ImageFlashColor
    }

    public Image Target;
    public TypeAnimation TA;
    public bool PlayOnEnable;
    public bool Loop = true;

    public Sprite[] ListSpriteSwipeImage;
    public Color BeginColor = Color.white;
    public Color EndColor = Color.white;

    /// <summary>
    /// These seconds build YI_SpeedBetweenAnim and YI_SpeedPlayAnim. The RandomSpeed and Min/Max
    /// fields are not read in this class.
    /// </summary>
    public float SpeedBetweenAnim = 0.5f;
    public float SpeedPlayAnim = 0.5f;
    public bool RandomSpeed;
    public float MinSpeedBetweenAnim;
    public float MaxSpeedBetweenAnim;
    public float MinSpeedPlayAnim;
    public float MaxSpeedPlayAnim;

    protected YieldInstruction YI_SpeedBetweenAnim;
    protected YieldInstruction YI_SpeedPlayAnim;

    private Coroutine m_Animation;

    protected virtual void OnEnable()
    {
        if (PlayOnEnable)
            PlayAnim();
    }

    protected virtual void OnDisable()
    {
        StopAnim();
    }

    public void PlayAnim()
    {
        StopAnim();
        // The waits are rebuilt on every play, so changes to the speed fields take effect only at
        // the next PlayAnim.
        YI_SpeedBetweenAnim = new WaitForSeconds(SpeedBetweenAnim);
        YI_SpeedPlayAnim = new WaitForSeconds(SpeedPlayAnim);
        // Any TA other than SwipeImage runs the colour-flash animation.
        m_Animation = StartCoroutine(TA == TypeAnimation.SwipeImage ? AnimSwipeImage() : AnimImageFlashColor());
    }

    public void StopAnim()
    {
        if (m_Animation != null)
        {
            StopCoroutine(m_Animation);
            m_Animation = null;
        }
    }

    protected abstract IEnumerator AnimSwipeImage();

    protected abstract IEnumerator AnimImageFlashColor();
}
