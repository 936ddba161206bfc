using UnityEngine.Events;

namespace SOLTAZO
{
	public enum SOLTAZOIconMission
	{
		Courier,
		Car,
		Kill,
		CrushTruck,
		Cops,
		Race
	}

	/// <summary>
	/// CrushTruck is 3 in SOLTAZOIconMission but 1 here, so the two enums cannot be cast into each
	/// other.
	/// </summary>
	public enum SOLTAZOTypeMission
	{
		KillingPeople,
		CrushTruck,
		StealingCars,
		Survival,
		Courier,
		Rampage,
		AutoRace,
		MotoRace
	}

	public interface OneShotMission
	{
		SOLTAZOMissionInfo Info { get; }

		void StartMission();

		void CancelMission();

		event UnityAction Change;

		event UnityAction ChangeState;
	}
}
