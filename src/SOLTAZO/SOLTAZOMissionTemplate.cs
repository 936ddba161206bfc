using UnityEngine.Events;

namespace SOLTAZO
{
	/// <summary>
	/// Base of the side missions. StartMission resets the progress, raises the Start state and
	/// lets the mission set itself up; the mission ends once, by completing, failing or being
	/// cancelled, after EndMission has cleaned it up.
	/// </summary>
	public abstract class SOLTAZOMissionTemplate : OneShotMission
	{
		protected SOLTAZOMissionInfo info;

		public event UnityAction Change;
		public event UnityAction ChangeState;

		public SOLTAZOMissionInfo Info
		{
			get { return info; }
		}

		protected abstract void AddMission();

		protected abstract void EndMission();

		public void StartMission()
		{
			info.CurrentCount = 0;
			info.CurrentTimer = info.TargetTimer;
			info.State = SOLTAZOMissionState.Start;
			if (ChangeState != null)
				ChangeState();
			AddMission();
		}

		public void CancelMission()
		{
			Finish(SOLTAZOMissionState.Cancel);
		}

		protected void CompleteMission()
		{
			Finish(SOLTAZOMissionState.Complete);
		}

		protected void FailMission()
		{
			Finish(SOLTAZOMissionState.Fail);
		}

		protected void OnChange()
		{
			if (Change != null)
				Change();
		}

		private void Finish(SOLTAZOMissionState state)
		{
			if (info.State != SOLTAZOMissionState.Start)
				return;

			info.State = state;
			EndMission();
			if (ChangeState != null)
				ChangeState();
		}
	}
}
