/*
 * Shows the gem count only while enabled, subscribing on enable and unsubscribing on disable; a
 * back-button callback with state false hides the panel.
 */
using UI.Panels;
using UnityEngine;
using UnityEngine.UI;

public class UIGemsPanel :IPanelElementUI
{
    #region Fields And Properties

    public UIPointerDownUpElements InAppButtons;
    public UIPointerDownUpElements BackButton;
    public Text Gems;
    private PlayerController pc{get{return PlayerController.I;}}
    private bool isInit;
    #endregion

    #region Events callbacks

    void Awake()
    {
        
    }

    void Start()
    {
        BackButton.Callback += Back;
        isInit = true;
        // OnEnable has already run before Start with isInit false, so it is called again here to
        // subscribe and show the first count.
        OnEnable();
    }
    #endregion

    #region CalculationsAndOtherMethods

    private void SetGems(int value)
    {
        Gems.text = value.ToString();
    }

    private void Back(int id, bool state)
    {
        if(state)
        {
            return;
        }
        
        Active(false);
    }
    #endregion
    
    #region EventSubscriptions

    void OnEnable()
    {
        if(isInit && PlayerController.Can)
        {
            pc.ControlCurrency.ChangeGems += SetGems;
            SetGems(pc.ControlCurrency.Gems);                   
        }
    }

    void OnDisable()
    {
        // Removing a handler that was never added has no effect, so this runs even when OnEnable
        // did not subscribe.
        if(PlayerController.Can)
        {
            pc.ControlCurrency.ChangeGems -= SetGems;
        }
    }
    #endregion
}
