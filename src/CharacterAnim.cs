using UnityEngine;

public interface IContainerInit<T>
	where T : MonoBehaviour
{
	void InitContainer(T container);
}

public class CharacterAnim : ImprovedLifeControl,IContainerInit<CharacterInfo>
{
	public CharacterAnim(): base()
	{

	}

	/// <summary>
	/// CharacterInfo calls this during Init for every IContainerInit child. Nothing is set up here.
	/// </summary>
	public void InitContainer(CharacterInfo container)
	{
		
	}
}
