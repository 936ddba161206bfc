/// <summary>
/// Update phases, returned by IWrapperIK.GetTypeUpdate. Common is 0, so it is the default.
/// </summary>
public enum TypeUpdate
{
	Common,
	Fixed,
	OnAnimatorIK,
	LateUpdate,
	Update
}
