using System;

/// <summary>
/// The pause menu: showing it pauses the game, hiding it resumes. Activity reports each change.
/// </summary>
public class UIPausePanel : IPanelElementUI
{
    public static UIPausePanel I;

    public UIGemsPanel GemsPanel;

    public event Action<int, bool> Activity;

    void Awake()
    {
        I = this;
    }

    void OnDestroy()
    {
        if (I == this)
            I = null;
    }

    public override void Active(bool state)
    {
        base.Active(state);
        GameController.Pause(state);
        if (Activity != null)
            Activity(ID, state);
    }
}
