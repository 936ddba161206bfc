/// <summary>
/// A place the player can walk into to talk to someone; Active switches it on or off.
/// </summary>
public interface IContactEnter
{
	void Active(bool state);
}
