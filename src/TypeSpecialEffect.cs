/// <summary>
/// Effect kind returned by ISpecialEffect.Type: Audio or Particle.
/// </summary>
public enum TypeSpecialEffect
{
	Audio,
	Particle
}
