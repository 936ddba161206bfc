/*
 * Shows a bonus offer panel with text and an optional image, and reports the player's choice
 * through TakeBonusEvent: true for button 0 and false for button 1. The inherited Active(false)
 * runs before the event fires.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TakeBonusPanel : IPanelElementUI {

	[Header("UI")]
	public Text PanelText;
	public Image BonusImage;
    public UIPointerDownUpElements Buttons;
	public GameObject PanelObject;

    public event UnityAction<bool> TakeBonusEvent;

    private void Awake()
    {
        Buttons.Callback += OnClickButtons;
    }

    private void OnClickButtons(int id, bool status)
    {
        // Calls with status true are ignored; only status false selects an option.
        if (status)
        {
            return;
        }

        // Ids other than 0 and 1 do nothing.
        switch (id)
        {
            case 0:
                TakeBonus(true);
                break;
            case 1:
                TakeBonus(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Panel Show
    /// </summary>
    public void ShowPanel(string bonusText, Sprite bonusSprite, UnityAction callback = null)
    {
        PanelText.text = bonusText;

        // если отсутствует спрайт бонуса, то убираем его из сцены
        if (BonusImage)
        {
            if (bonusSprite != null)
            {
                BonusImage.enabled = true;
                BonusImage.sprite = bonusSprite;
            }
            else
            {
                BonusImage.enabled = false;
            }
        }

        // Active runs only when PanelObject is inactive, so calling again while it is open just
        // refreshes the text and image.
        if (!PanelObject.activeSelf)
        {
            Active(true);
        }
    }

    private void TakeBonus(bool status)
    {
        Active(false);

        if (TakeBonusEvent != null)
        {
            TakeBonusEvent(status);
        }
    }
}
