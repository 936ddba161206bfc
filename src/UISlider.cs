/*
 * Drives a Slider: shows or hides its GameObject, caching it on first use, and sets the value
 * directly or as a ratio of a maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlider : ActivityTemplate
{
    #region Fields And Properties

    public Slider Slider;
    private GameObject go;
    #endregion
    
    public void Active(bool state)
    {
        if(Slider == null)
        {
            return;
        }
        if(go == null)
        {
            go = Slider.gameObject;
        }
        if(go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }

    public void Set(float value)
    {
        Slider.value = value;
    }

    public void Set(float val, float max)
    {
        // A maximum below 1e-05, negative ones included, gives 0; 30 of 120 gives 0.25.
        Slider.value = max < 1e-05f ? 0 : val/max;
    }

    public void Set(int val, int max)
    {
        // The float cast keeps the fraction, so 1 of 4 gives 0.25 rather than integer 0.
        Slider.value = max == 0 ? 0 : val/(float)max;
    }
}
