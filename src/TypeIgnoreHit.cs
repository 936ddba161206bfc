/// <summary>
/// Hit-ignore modes: None, which is the default, AfterFirstStop, or Through.
/// </summary>
public enum TypeIgnoreHit
{
	None,
	AfterFirstStop,
	Through
}
