/// <summary>
/// Which camera behavior is in use: none, third person or car.
/// </summary>
public enum CameraMode
{
    NONE,
    THIRD_PERSON,
    CAR_MODE
}
