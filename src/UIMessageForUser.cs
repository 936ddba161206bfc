/*
 * Displays a message panel in one of two layouts, plain text or text with an icon. The panel is
 * shown through Active, which skips repeated calls with an unchanged state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessageForUser : MonoBehaviour
{
    [Header("UI")]
    public Text OnlyMessage;
    [Header("UI")]
    public Text MessageWithIcon;
    public Image Icon;

    public GameObject PanelObject;
    public UIPointerDownUpElements Button;

    private bool __isInit;
    private bool isActive;

    public void Active(bool state)
    {
        // __isInit lets the first call through, so even an initial Active(false) calls SetActive.
        if (isActive == state && __isInit)
            return;

        __isInit = true;
        isActive = state;

        gameObject.SetActive(state);
    }

    public void SetParameters(string panelText, TypeMessageForUser type = TypeMessageForUser.Message)
    {
        // A type other than the two handled disables all three elements and sets no text, yet the
        // panel is still shown.
        OnlyMessage.enabled = type == TypeMessageForUser.Message;
        MessageWithIcon.enabled = type == TypeMessageForUser.MessageWithIcon;
        Icon.enabled = type == TypeMessageForUser.MessageWithIcon;

        switch (type)
        {
            case TypeMessageForUser.Message:
                OnlyMessage.text = panelText;
                break;
            case TypeMessageForUser.MessageWithIcon:
                MessageWithIcon.text = panelText;
                break;
            default:
                break;
        }

        Active(true);
    }
}
