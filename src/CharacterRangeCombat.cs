/// <summary>
/// Combat with a fire arm: each frame a reload asked for starts one, and an attack asked for fires
/// the weapon, turned to the combat target unless the character aims through a scope. Both are
/// taken once read: whoever attacks asks again each frame that it goes on attacking.
/// </summary>
public class CharacterRangeCombat : IState
{
    private readonly CharacterCombat combat;
    private readonly IRangeWeapon weapon;

    public CharacterRangeCombat(CharacterCombat combatControl, IRangeWeapon weapon)
    {
        combat = combatControl;
        this.weapon = weapon;
    }

    public bool Finish
    {
        get { return false; }
    }

    public void Start()
    {
    }

    public void Update()
    {
        var input = combat.InputData;
        if(input.Reload == 1)
        {
            input.Reload = 0;
            weapon.Reload();
        }
        if(input.Attack == 1)
        {
            input.Attack = 0;
            var aim = weapon.GetView.TargetAim;
            if(input.Aim == 0 && combat.Target != null && aim != null)
            {
                aim.rotation = UnityEngine.Quaternion.LookRotation(combat.Target.position - aim.position);
            }
            weapon.Fire();
        }
    }

    public void Exit()
    {
        weapon.GetView.FullStopView();
    }
}
