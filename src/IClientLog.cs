/// <summary>
/// Turns client logging on or off through one boolean.
/// </summary>
public interface IClientLog {
    void SetLog(bool state);
}
