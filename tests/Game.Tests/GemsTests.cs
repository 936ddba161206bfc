/*
 * Checks that the gem label shows the player's gem count and opens the gems panel. Touching the
 * GemsCash pickup adds 10 gems and removes the pickup. The panel's count updates on the next
 * frame, while the label catches up within half a second. GemsBack closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GemsTests
{
    [Fact]
    public void PickedGemsShowOnTheLabelAndTheGemsPanelThatItOpens()
    {
        City.Start();
        int gems = PlayerController.I.ControlCurrency.Gems;
        Text label = GameObject.Find("GemsLabel").GetComponent<Text>();
        Assert.Equal(gems.ToString(), label.text);

        Program.Command("click GemsLabelButton");
        Assert.NotNull(GameObject.Find("GemsPanel"));
        GameObject.Find("GemsCash").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
        Engine.Step();

        Assert.Equal(gems + 10, PlayerController.I.ControlCurrency.Gems);
        Assert.Equal((gems + 10).ToString(), GameObject.Find("GemsCount").GetComponent<Text>().text);
        Assert.Null(GameObject.Find("GemsCash"));
        // The label updates later than the panel count, so it is read after half a second.
        Engine.Run(0.5f);
        Assert.Equal((gems + 10).ToString(), label.text);
        Program.Command("click GemsBack");
        Assert.Null(GameObject.Find("GemsPanel"));
    }
}
