/// <summary>
/// Contract for objects that can be switched on and off.
/// </summary>
public interface ICameraManageable
{
    void TurnOn();

    void TurnOff();
}
