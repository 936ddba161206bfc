using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen to black and back. A time of zero or less switches at once; the action runs
/// when the fade is over.
/// </summary>
public class BlackScreen : MonoBehaviour
{
    public static BlackScreen Instance;

    [SerializeField] private CanvasGroup Fader;

    private Coroutine fade;

    private void Awake()
    {
        Instance = this;
    }

    public void Show(float time = -1f, Action act = null, bool unscale = true)
    {
        Fade(1f, time, act, unscale);
    }

    public void Hide(float time = -1f, Action act = null, bool unscale = true)
    {
        Fade(0f, time, act, unscale);
    }

    private void Fade(float alpha, float time, Action act, bool unscale)
    {
        if (fade != null)
        {
            StopCoroutine(fade);
        }
        fade = StartCoroutine(Fading(alpha, time, act, unscale));
    }

    private IEnumerator Fading(float alpha, float time, Action act, bool unscale)
    {
        float start = Fader.alpha;
        float t = 0f;
        while (t < time)
        {
            t += unscale ? TimeManager.UnscaledDeltaTime : TimeManager.TimeDeltaTime;
            Fader.alpha = Mathf.Lerp(start, alpha, t / time);
            yield return null;
        }
        Fader.alpha = alpha;
        Fader.blocksRaycasts = alpha > 0f;
        fade = null;
        if (act != null)
        {
            act();
        }
    }
}
