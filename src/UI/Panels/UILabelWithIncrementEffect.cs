/*
 * Counts a UILabel's number from the value shown to the new one using real time, so it keeps
 * running while the game is paused.
 */
using System.Collections;
using UnityEngine;

namespace UI.Panels
{
    /// <summary>
    /// A number label that counts up or down to a new value over IncrementTime seconds of real time.
    /// </summary>
    public class UILabelWithIncrementEffect : UILabel
    {
        public float IncrementTime = 0.5f;

        int shownValue;
        Coroutine increment;

        public override void Set(int value)
        {
            if (increment != null)
                StopCoroutine(increment);
            // An inactive object cannot start coroutines, and a zero time would divide by zero, so
            // the value is set at once.
            if (!gameObject.activeInHierarchy || IncrementTime <= 0)
            {
                shownValue = value;
                base.Set(value);
                return;
            }
            increment = StartCoroutine(Increment(shownValue, value));
        }

        IEnumerator Increment(int from, int to)
        {
            float start = Time.realtimeSinceStartup;
            float t = 0;
            while (t < 1)
            {
                // Counting from 100 to 200 over 0.5 seconds shows 150 after 0.25 seconds; t is
                // clamped to 1, so the last frame shows the exact target.
                t = Mathf.Clamp01((Time.realtimeSinceStartup - start) / IncrementTime);
                shownValue = Mathf.RoundToInt(Mathf.Lerp(from, to, t));
                base.Set(shownValue);
                yield return null;
            }
            increment = null;
        }
    }
}
