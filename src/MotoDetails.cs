using UnityEngine;

/// <summary>
/// A motorbike's rider (SeatF) and pillion (SeatR) mount and dismount with animations; a rider
/// counts as seated once mounted.
/// </summary>
public class MotoDetails : VehicleDetails
{
    /// <summary>1-based index of the bike's set in MotoAnimationClips.</summary>
    public int MotoSubType = 1;
    public Transform SeatF;
    public Transform SeatR;

    protected override void Awake()
    {
        CountSeats = 2;
        base.Awake();
    }

    protected override bool Land(CharacterInfo pass, int seat, bool force)
    {
        pass.GetCarControl.VisualSeatOnMoto(vehicle, seat, force);
        return force;
    }

    protected override void Out(CharacterInfo pass, int seat, MotoVisualRemove mvr)
    {
        pass.GetCarControl.VisualRemoveOnMoto(ExitPoint(seat), vehicle, mvr);
    }
}
