/*
 * Overrides two canvas animation coroutines so they keep running while the game is paused. Each
 * captures Time.timeScale once at the start. When the scale is above zero, it yields the cached
 * WaitForSeconds objects; otherwise it polls Time.realtimeSinceStartup frame by frame until the
 * delay ends. With RandomSpeed set, each cycle picks new between and play delays from the min-max
 * ranges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialAnimations : AnimationsInCanvas
{
    protected override IEnumerator AnimSwipeImage()
    {
        // Captured once, so pausing or resuming after the start does not change the wait method
        // for this run.
        float ts = Time.timeScale;
        float btwnTime = 0;
        float playTime = 0;

        do
        {
            // With no sprites the loop exits and the coroutine ends; with Loop false, exactly one
            // cycle runs.
            if (ListSpriteSwipeImage.Length == 0)
            {
                break;
            }

            if (RandomSpeed)
            {
                btwnTime = Random.Range(MinSpeedBetweenAnim, MaxSpeedBetweenAnim);
                playTime = Random.Range(MinSpeedPlayAnim, MaxSpeedPlayAnim);

                // Here the random delays are multiplied by the captured scale: a btwnTime of 0.5
                // at scale 0.5 yields WaitForSeconds(0.25).
                YI_SpeedBetweenAnim = new WaitForSeconds(btwnTime * ts);
                YI_SpeedPlayAnim = new WaitForSeconds(playTime * ts);
            }

            Target.sprite = ListSpriteSwipeImage[0];

            if (ts > 0f)
            {
                yield return YI_SpeedBetweenAnim;
            }
            else
            {
                // The paused path uses the unscaled delay: the random value, or SpeedBetweenAnim
                // when RandomSpeed is off.
                float pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? btwnTime : SpeedBetweenAnim);

                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }

            }

            // Sprite 0 is held for the between delay, and each later sprite for the play delay.
            for (int i = 1; i < ListSpriteSwipeImage.Length; i++)
            {
                Target.sprite = ListSpriteSwipeImage[i];

                if (ts > 0f)
                {
                    yield return YI_SpeedPlayAnim;
                }
                else
                {
                    float pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? playTime : SpeedPlayAnim);

                    while (Time.realtimeSinceStartup < pauseEndTime)
                    {
                        yield return 0;
                    }
                }
            }
        }
        while(Loop);   
    }

    protected override IEnumerator AnimImageFlashColor()
    {
        float ts = Time.timeScale;
        float btwnTime = 0;
        float playTime = 0;

        // Never exits on its own; it runs until the coroutine is stopped.
        while(true)
        {
            if (RandomSpeed)
            {
                btwnTime = Random.Range(MinSpeedBetweenAnim, MaxSpeedBetweenAnim);
                playTime = Random.Range(MinSpeedPlayAnim, MaxSpeedPlayAnim);

                // Unlike in the swipe animation, these delays are not multiplied by the time
                // scale.
                YI_SpeedBetweenAnim = new WaitForSeconds(btwnTime);
                YI_SpeedPlayAnim = new WaitForSeconds(playTime);
            }

            if (ts > 0f)
            {
                yield return YI_SpeedBetweenAnim;
            }
            else
            {
                float pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? btwnTime : SpeedBetweenAnim);

                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
            }

            // Each cycle waits, shows EndColor for the play delay, then returns to BeginColor.
            Target.color = EndColor;

            if (ts > 0f)
            {
                yield return YI_SpeedPlayAnim;
            }
            else
            {
                float pauseEndTime = Time.realtimeSinceStartup + (RandomSpeed ? playTime : SpeedPlayAnim);

                while (Time.realtimeSinceStartup < pauseEndTime)
                {
                    yield return 0;
                }
            }

            Target.color = BeginColor;
        }
    }
}
