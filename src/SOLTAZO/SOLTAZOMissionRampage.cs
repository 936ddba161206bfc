namespace SOLTAZO
{
	/// <summary>
	/// Rampage: every person the player kills counts, until the target within the time.
	/// </summary>
	public class SOLTAZOMissionRampage : SOLTAZOMissionKillingPeople
	{
		public SOLTAZOMissionRampage(SOLTAZOMissionInfo _info)
			: base(_info, SOLTAZOMissionGeneration.GetConditionsRampage())
		{
		}
	}
}
