/// <summary>
/// Effect lifecycle: init, begin, end check, stop, visual stop and full reset.
/// </summary>
public interface ISpecialEffect
{
	TypeSpecialEffect Type { get; }

	void Begin();

	void FullReset();

	void Init();

	bool CheckEnd();

	void Stop();

	void VisualStop();
}
