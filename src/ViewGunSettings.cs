/// <summary>
/// Four on/off flags held in IViewFireArm.Settings. All of them are false in a default struct.
/// </summary>
public struct ViewGunSettings
{
	public bool Audio;

	public bool Fire;

	public bool Bullet;

	public bool Shell;
}
