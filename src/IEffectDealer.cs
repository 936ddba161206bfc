/// <summary>
/// Exposes an owner and an array of MyEffect values.
/// </summary>
public interface IEffectDealer {
    IOwner Owner {get;}
    MyEffect[] Effects {get;}
}
