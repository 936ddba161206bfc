/*
 * Keeps the tab buttons mutually exclusive: each button's press is routed to CheckPanels, which
 * closes every other tab, and enabling the control clicks the first tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabButtonsControl : IPanelElementUI {
    [Header("Buttons")]
    public TabButton[] TabButtons;
    private TabButton tmpBtn;

    public Image Back;
    private int count;
    private void Awake () {
        Signing();
	}

    private void OnEnable() {
        if(count == 0) {
            return;
        }
        // If the first tab is already active this click is ignored and the other tabs keep their
        // state.
        TabButtons[0].OnClick();
    }

    private void Signing() {
        count = TabButtons.Length;
        for(int i = 0; i < count; i++) {
            TabButtons[i].ButtonPressed += CheckPanels;
        }
    }

    public void OnClickButtonReload() {
        GameController.Instance.RESTART();
    }

    private void CheckPanels(TabButton sender) {
        for(int i = 0; i < count; i++) {
            tmpBtn = TabButtons[i];
            if(sender != tmpBtn) {
                tmpBtn.ClosePanel();
            }
        }
    }

}
