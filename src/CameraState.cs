/// <summary>
/// Camera control states; FREE_LOOK shares HANDLE's value, so the two compare equal.
/// </summary>
public enum CameraState
{
    HANDLE,
    AUTO,
    AUTO_CAR,
    LOCK,
    FixedDirection,
    FixedDirection_HANDLE,
    FREE_LOOK = HANDLE
}
