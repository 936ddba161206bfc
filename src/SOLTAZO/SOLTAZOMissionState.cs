/*
 * States a mission can be in: None, Start, Complete, Fail and Cancel.
 */
namespace SOLTAZO
{
	public enum SOLTAZOMissionState
	{
		None,
		Start,
		Complete,
		Fail,
		Cancel
	}
}
