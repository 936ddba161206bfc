using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One offer's view: the accept button's text and an additional mark for a review offer.
/// </summary>
public class UIOffer : MonoBehaviour
{
    [SerializeField] Text ButtonAcceptText;
    [SerializeField] GameObject Additional;

    public void Active(bool state, string buttonAcceptText, bool additional = false)
    {
        gameObject.SetActive(state);
        if (!state)
            return;
        if (ButtonAcceptText)
            ButtonAcceptText.text = buttonAcceptText;
        if (Additional)
            Additional.SetActive(additional);
    }
}
