/*
 * Mission task display data: timer and progress texts, numeric progress values, reward strings and
 * an icon number.
 */
using System;

public struct MissionTaskInfo
{
	public int ID;

	public string Name;

	public string Description;

	public string Timer;

	public string PercentProgress;

	public string Giver;

	public bool Timed;

	public int icon;

	public string[] Reward;

	public float Progress;

	public float TimerProgress;
}
