using UnityEngine;

/// <summary>
/// A car's passengers are hidden inside it. A special colour, when set, replaces the body colour
/// at start.
/// </summary>
public class CarDetails : VehicleDetails
{
    public Color[] SpecialColors = new Color[0];
    public bool IsSpecialColor;
    public int p_SpecialColor;

    private readonly IPassengersLand landing = new CarPassengers();

    private void Start()
    {
        if (IsSpecialColor)
        {
            SetColor(SpecialColors[p_SpecialColor]);
        }
    }

    protected override bool Land(CharacterInfo pass, int seat, bool force)
    {
        landing.PassengersLand(pass, vehicle, seat);
        return true;
    }

    protected override void Out(CharacterInfo pass, int seat, MotoVisualRemove mvr)
    {
        pass.TF.position = ExitPoint(seat);
        landing.PassengersOut(pass, vehicle);
    }
}
