using System;
using UnityEngine;

namespace SOLTAZO
{
	/// <summary>
	/// A quest giver's offer: Ready with its mission, or Wait until SecondsDelay of real time have
	/// passed since BeginTimeDelay (UTC).
	/// </summary>
	public class SOLTAZOQuestGiverInfo
	{
		public int ID;
		public string Name;
		public SOLTAZOQuestGiverState State;
		public SOLTAZOMissionInfo MissionInfo;
		public Sprite FaceImage;
		public float SecondsDelay;
		public DateTime BeginTimeDelay;
	}
}
