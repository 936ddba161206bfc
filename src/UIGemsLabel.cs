/*
 * Keeps the label on the player's gem count by subscribing in Start and showing the current value
 * at once. A button callback with state false opens the pause panel's gems panel and logs an
 * analytics message.
 */
using UI.Panels;
using UnityEngine;

public sealed class UIGemsLabel : UILabelWithIncrementEffect
{
    #region Fields And Properties

    public UIPointerDownUpElements GemsButton;

    #endregion

    protected override void InitAwake()
    {
        base.InitAwake();
        GemsButton.Callback += OnClickGemsButton;
    }

    void Start()
    {
        PlayerController.I.ControlCurrency.ChangeGems += Set;
        Set(PlayerController.I.ControlCurrency.Gems);
    }
    
    #region Events callbacks

    private void OnClickGemsButton(int id, bool state)
    {
        if(state)
        {
            return;
        }

        // Does nothing when no pause panel exists.
        if(UIPausePanel.I == null || UIPausePanel.I.gameObject == null)
        {
            return;
        }
        
        UIPausePanel.I.GemsPanel.Active(true);
        UserAnalytics.PushMessageSent("USER_ACTION_EVENTS:{ Open GemsPanel OnClick Game_Crystal }");
    }
    #endregion
}
