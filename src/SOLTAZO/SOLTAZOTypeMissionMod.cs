namespace SOLTAZO
{
	/// <summary>
	/// Timed missions run a countdown; the others have no time limit.
	/// </summary>
	public enum SOLTAZOTypeMissionMod
	{
		None,
		Timed
	}
}
