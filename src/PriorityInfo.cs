/*
 * Serializable priority value with a Use flag beside it.
 */
using System;

[Serializable]
public struct PriorityInfo
{
	public int Priority;

	public bool Use;
}
