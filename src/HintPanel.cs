/*
 * Shows or hides a hint window and reports its visibility through Activity: true when the object
 * is enabled, false when it is disabled. Subscribers therefore see both Active calls and any other
 * toggling.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintPanel : MonoBehaviour {
    public event System.Action<bool> Activity;

    [SerializeField]
    private Text HintText;

    [SerializeField]
    private Sprite acceptSprite;

    [SerializeField]
    private Sprite cancelSprite;

    public void Active(bool status)
    {
        gameObject.SetActive(status);
    }

    public void SetText(string text)
    {
        if (HintText != null)
        {
            HintText.text = text;
        }
    }

    private void OnEnable()
    {
        if (Activity != null)
        {
            Activity(true);
        }
    }

    private void OnDisable()
    {
        if (Activity != null)
        {
            Activity(false);
        }
    }
}
