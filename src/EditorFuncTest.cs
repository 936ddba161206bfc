/*
 * Test actions run from context menus: kill or damage the player, change currency, set the
 * fall-back state, and toggle a panel.
 */
using UnityEngine;

public class EditorFuncTest : MonoBehaviour
{
    public GameObject GO;


    private int state;

    void Awake()
    {
        // Destroy takes effect at the end of the frame, so the next line still runs.
        Destroy(gameObject);
        state = GO.activeSelf ? 1 : 0;
    }

    public void DeactivePanel()
    {
        // Flips between 0 and 1, and GO is shown when the result is 1.
        state = (state + 1) % 2;
        if (GO != null) GO.SetActive(state == 1);
    }

    [ContextMenu("Kill")]
    public void KillPlayer()
    {
        var receiver = Player.CurrentObjectPlayerControl.GetComponent<IReceiver>();
        if (receiver != null && receiver.EffectReceiver != null)
        {
            var dmg = new DamageEffect();
            dmg.Damage = 1000;
            // Damage of 1000 goes through the same effect receiver as the 7-point hit below.
            receiver.EffectReceiver.SetEffect(dmg, null);
        }
    }

    [ContextMenu("Damage")]
    public void Takedamage()
    {
        var receiver = Player.CurrentObjectPlayerControl.GetComponent<IReceiver>();
        if (receiver != null && receiver.EffectReceiver != null)
        {
            var dmg = new DamageEffect();
            dmg.Damage = 7;
            receiver.EffectReceiver.SetEffect(dmg, null);
        }
    }

    [ContextMenu("Money")]
    public void TakeMoney()
    {
        // Subtracts 50000 from the money balance.
        PlayerController.I.ControlCurrency.Money -= 50000;
    }

    [ContextMenu("Gems")]
    public void TakeGems()
    {
        PlayerController.I.ControlCurrency.Gems += 1000;
    }

    [ContextMenu("FallBack")]
    public void FallBack()
    {
        PlayerController.I.PlayerTarget.MoveControl.SetFallState(CharacterFallState.FallBack);
    }
}
