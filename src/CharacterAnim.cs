/*
 * An animation component joined to CharacterInfo's container setup, though its constructor and
 * InitContainer both have empty bodies.
 */
using UnityEngine;

public class CharacterAnim : ImprovedLifeControl,IContainerInit<CharacterInfo>
{
	public CharacterAnim(): base()
	{

	}

	public void InitContainer(CharacterInfo container)
	{
		
	}
}
