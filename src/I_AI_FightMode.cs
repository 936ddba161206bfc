/*
 * Fight mode that is entered with an NPC fight controller and exited with no arguments.
 */
using UnityEngine;

public interface I_AI_FightMode
{
	void StartFight(NPC_AI_FightController set);

	void ExitFight();
}
