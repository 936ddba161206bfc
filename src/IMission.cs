/// <summary>
/// A mission that a mission controller creates, opens and closes; T is its mission info.
/// </summary>
public interface IMission<T>
{
    void InitMission(T info, IControllerMission control);
    void OpenMission();
    void CloseMission();
}
