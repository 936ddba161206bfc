/*
 * Writes an int, float or string into a Text; numbers are formatted with ToString under the
 * current culture.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILabel : ActivityTemplate
{
    public Text Label;
    #region Callbacks
    
    public virtual void Set(int value)
    {
        Label.text = value.ToString();
    }
    
    public virtual void Set(float value)
    {
        Label.text = value.ToString();
    }
    
    public virtual void Set(string value)
    {
        Label.text = value.ToString();
    }
    #endregion
}
