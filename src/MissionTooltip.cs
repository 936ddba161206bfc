/*
 * Holds one tooltip panel for the whole scene. The first instance to wake becomes Instance and
 * hides its own GameObject; callers then show or hide it, with or without a new message. While the
 * panel is active, CheckDialog runs every frame and after each new message: it turns the Text
 * component off while DialogViewer shows a dialog and back on when it closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTooltip : MonoBehaviour
{
    public static MissionTooltip Instance;

    [SerializeField] private Text m_Tooltip;

    private void Awake()
    {
        // A second instance removes only this component, not its GameObject, and returns before
        // the setup below.
        if (!Instance) Instance = this;
        else { Destroy(this); return; }

        if (m_Tooltip == null) 
            m_Tooltip = GetComponentInChildren<Text>(true);
        // Starts hidden, so Update and CheckDialog do not run until ShowTooltip activates the
        // object.
        gameObject.SetActive(false);
        
    }

    public string GetMessage()
    {
        // Returns empty while the panel is hidden, so callers can read an empty string as no
        // tooltip being shown.
        return isActiveAndEnabled && m_Tooltip != null ? m_Tooltip.text : string.Empty;
    }

    public void ShowTooltip(string newTooltip)
    {
        // This fallback searches only this object, while Awake also searched inactive children.
        if (!m_Tooltip)
            m_Tooltip = GetComponent<Text>();
        if (m_Tooltip && newTooltip != null)
        {
            m_Tooltip.text = newTooltip;
            gameObject.SetActive(true);
            CheckDialog();
        }
    }

    public void ShowTooltip()
    {
        if (gameObject != null) gameObject.SetActive(true);
    }

    public void HideTooltip()
    {
        if (gameObject != null) { gameObject.SetActive(false); }
    }

    private void Update()
    {
        CheckDialog();
    }

    private void CheckDialog()
    {
        if (m_Tooltip && DialogViewer.I)
        {
            if (DialogViewer.I.IsDialogShow)
            {
                if (m_Tooltip.enabled) m_Tooltip.enabled = false;
            }
            else if (!m_Tooltip.enabled) m_Tooltip.enabled = true;
        }
    }
}
