/// <summary>
/// Six panel stages, from WAIT to MOVE_HIDING.
/// </summary>
public enum PanelState
{
    WAIT,
    MOVE_APPEREANCE,
    WIDENING,
    VIEWED,
    SQUEEZE,
    MOVE_HIDING
}
