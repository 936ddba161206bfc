/*
 * Blinks an Image between its original color and a chosen color. Awake records the starting color,
 * OnEnable starts a loop that swaps the two colors every timer seconds, and disabling the
 * component stops the loop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>  
/// This script animates the color in an Image component. 
/// </summary>  
public class ColorAnimation : MonoBehaviour
{
    private Image currentImage;
    public Color color;
    private Color clrStart;
    private YieldInstruction yi;
    public float timer = 1.0f;

    #region Awake OnEnabled OnDisable StopAnimation
    void Awake()
    {
        currentImage = GetComponent<Image>();
        if (currentImage)
            clrStart = currentImage.color;
    }
    void OnEnable()
    {
        if (currentImage)
            StartCoroutine(ChangeColor(timer));
    }
    void OnDisable()
    {
        StopAnimation();
    }

    public void StopAnimation()
    {
        StopAllCoroutines();
    }
    #endregion

    IEnumerator ChangeColor(float time)
    {
        var isStartColor = true;
        // One wait object is built per run and reused, so a change to timer only takes effect on
        // the next enable.
        yi = new WaitForSeconds(time);
        while (true)
        {
            yield return yi;
            // The first swap, after one interval, shows the chosen color.
            currentImage.color = (isStartColor) ? color : clrStart;
            isStartColor = !isStartColor;
        }
    }
}
