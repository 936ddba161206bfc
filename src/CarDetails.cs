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

    /// <summary>
    /// The passenger shows up at its seat's entrance, facing the car's way, and looks for a
    /// vehicle again.
    /// </summary>
    protected override void Out(CharacterInfo pass, int seat, MotoVisualRemove mvr)
    {
        landing.PassengersOut(pass, vehicle);
        pass.GetCarControl.VehicleForceOut(ExitPoint(seat), Quaternion.Euler(0f, vehicle.TF.eulerAngles.y, 0f));
    }
}
