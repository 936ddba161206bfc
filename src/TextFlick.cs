/*
 * Makes a Text blink between its starting colour and a given colour for a set time, then restores
 * the starting colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFlick : MonoBehaviour
{
    Text __text;
    float delta = 0.5f, time = 2f;
    int counts = 0;
    Color clrA, clrB;
    Color textColor;

    bool IsActive = false;

    void Awake()
    {
        __text = GetComponent<Text>();
        if (__text != null)
        {
            textColor = __text.color;
            clrA = textColor;
        }
    }

    public void StartFlick(Color clr2, float t = 2, float dlt = 0.5f)
    {
        // A call made while a flick is running is ignored, so the earlier colour and timing stay
        // in effect until it ends.
        if (!IsActive)
        {
            IsActive = true;
            clrB = clr2;
            delta = dlt;
            counts = 0;
            if (__text != null)
            {
                time = t;
                InvokeRepeating("Flick",0,delta);
            }
        }
    }

    void Flick()
    {
        counts++;
        // With t = 2 and dlt = 0.5, calls 1 to 4 toggle the colour. The fifth call (5 × 0.5 = 2.5
        // > 2) restores clrA and stops the repeat.
        if (counts * delta > time)
        {
            textColor = clrA;
            CancelInvoke("Flick");
            IsActive = false;
        }
        else
        {
            textColor = textColor == clrA ? clrB : clrA;
        }
        
        __text.color = textColor;

    }
}
