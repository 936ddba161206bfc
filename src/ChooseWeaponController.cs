using UnityEngine;

/// <summary>
/// The weapon buttons of the game screen: a click chooses that kind of weapon for the player.
/// </summary>
public class ChooseWeaponController : MonoBehaviour
{
    public static ChooseWeaponController Instance;

    [SerializeField] private UIButtonChooseWeapon[] m_Buttons;

    private void Awake()
    {
        Instance = this;
        ActiveButtonsCallbackInGame(true);
    }

    public void ActiveButtonsCallbackInGame(bool state)
    {
        for (int i = 0; i < m_Buttons.Length; i++)
        {
            m_Buttons[i].ClickEvent -= OnClick;
            if (state)
                m_Buttons[i].ClickEvent += OnClick;
            m_Buttons[i].ActiveClickable(state);
        }
    }

    private void OnClick(UIButtonChooseWeapon button)
    {
        PlayerController.I.ControlWeapon.SetCurrentWeapon(button.TypeButton);
    }
}
