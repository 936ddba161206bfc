/// <summary>
/// Value struct bundling a vehicle's control inputs (gas, brake, steer, handbrake) with readings
/// like speed and engine RPM; assignment copies it.
/// </summary>
public struct CarInputOutputData
{
    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;
    public bool AIController;
    public bool reverseGear;
    public float speed;
    public float engineRPM;
    public float minEngineRPM;
    public bool canControl;
    public bool repairNow;
    public float forPivot;
}
