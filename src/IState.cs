/// <summary>
/// State contract with Start, Update and Exit calls and a Finish flag.
/// </summary>
public interface IState
{
	bool Finish { get; }

	void Start();

	void Update();

	void Exit();
}
