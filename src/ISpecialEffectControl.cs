/// <summary>
/// Registers effects, with Register reporting success as a bool, and unregisters them.
/// </summary>
public interface ISpecialEffectControl
{
	bool Register(ISpecialEffect effect);

	void UnRegister(ISpecialEffect effect);
}
