/// <summary>
/// The combat input of one frame; each field is 1 when its action is asked for and 0 otherwise; Aim may be a part.
/// </summary>
public class InputCharacterCombat
{
    public int Attack;
    public int Reload;
    public float Aim;
    public int PickUpWeapon;
    public int ReturnInBackWeapon;
}
