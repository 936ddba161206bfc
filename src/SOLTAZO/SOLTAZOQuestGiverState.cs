/*
 * States of a quest giver: Ready or Wait.
 */
namespace SOLTAZO
{
	public enum SOLTAZOQuestGiverState
	{
		Ready,
		Wait
	}
}
