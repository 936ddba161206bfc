/// <summary>
/// Mission stages: Init, Open, Block and Start.
/// </summary>
public enum MissionState
{
    Init,
    Open,
    Block,
    Start
}
