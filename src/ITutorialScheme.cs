/// <summary>
/// A tutorial made of steps: set up, started, advanced step by step, ended.
/// </summary>
public interface ITutorialScheme
{
    void InitTutorial();
    void StartTutorial();
    void NextStep();
    void EndTutorial();
}
