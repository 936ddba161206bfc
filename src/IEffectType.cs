/// <summary>
/// Exposes an integer effect type code.
/// </summary>
public interface IEffectType {
    int EffectType {get;}
}
