using System;

/// <summary>
/// The player's side of getting in and out of vehicles: the enter button, the vehicle icon and
/// the events of the player's seating. The player always takes the driver's seat and drives, with
/// the car's HP bar shown.
/// </summary>
public class VehicleUserMover
{
    public event Action<VehicleInfo> InVeh;
    public event Action<VehicleInfo> OutVeh;
    public event Action<bool> ActivityVehicle;

    private CharacterInfo character;

    public void Init(CharacterInfo chara)
    {
        character = chara;
        character.GetCarControl.SetVehicle += OnSetVehicle;
        character.GetCarControl.InVehicle += OnInVehicle;
        character.GetCarControl.OutVehicle += OnOutVehicle;
        UserInterfaceCallback.ClickButtonVeh += OnClickButtonVeh;
        DetectVehicle(true);
    }

    public VehicleInfo GetVehicle()
    {
        return character.GetCarControl.GetCurrentVehicle();
    }

    public bool IsPlayerVehicle(UnityEngine.GameObject sender)
    {
        VehicleInfo veh = GetVehicle();
        return veh != null && veh.GO == sender;
    }

    public bool SeatInVehicle(VehicleInfo veh = null)
    {
        return character.GetCarControl.SeatInVehicle(veh, TypeOfPassengers.Driver);
    }

    public bool ForceSeatInVehicle(VehicleInfo veh)
    {
        return character.GetCarControl.ForceSeatInVehicle(veh, TypeOfPassengers.Driver);
    }

    public void GetOutOfVehicle()
    {
        character.GetCarControl.GetOutOfVehicle();
    }

    /// <summary>
    /// Out whatever the vehicle is doing; visual plays a motorbike's exit animation.
    /// </summary>
    public void ForceGetOutOfVehicle(bool visual)
    {
        character.GetCarControl.GetOutOfVehicle(visual ? MotoVisualRemove.Standart : MotoVisualRemove.Force, true);
    }

    public void GetOutOfVehicleWithBlockOffer()
    {
        ForceGetOutOfVehicle(false);
    }

    /// <summary>
    /// Turns the search for a vehicle nearby on or off; it is on from the start.
    /// </summary>
    public void DetectVehicle(bool state)
    {
        if (state)
        {
            character.GetCarControl.BeginDetectVehicle();
        }
        else
        {
            character.GetCarControl.DisableDetect();
        }
    }

    /// <summary>
    /// Shows the enter button, as an exit button while the player is in a vehicle.
    /// </summary>
    public void VehicleIconSetActive(bool state)
    {
        UIGamePanel.I.CEB.Active(state);
        if (state)
        {
            UIGamePanel.I.CEB.SetSprite(character.GetCarControl.CharInVehicle);
        }
    }

    private void OnClickButtonVeh()
    {
        if (character.GetCarControl.CharInVehicle)
        {
            GetOutOfVehicle();
        }
        else
        {
            SeatInVehicle();
        }
    }

    private void OnSetVehicle(VehicleInfo veh)
    {
        if (!character.GetCarControl.CharInVehicle)
        {
            VehicleIconSetActive(veh != null);
        }
    }

    private void OnInVehicle(VehicleInfo veh)
    {
        GroundVehicle ground = veh as GroundVehicle;
        if (ground != null && ground.linkToController != null)
        {
            ground.linkToController.UserControl = true;
            ground.AI.enabled = false;
        }
        if (CarHPBar.Instance != null)
        {
            CarHPBar.Instance.WatchCar(veh.GO);
        }
        UIGamePanel.I.CarUI(true);
        VehicleIconSetActive(true);
        if (InVeh != null)
        {
            InVeh(veh);
        }
        if (ActivityVehicle != null)
        {
            ActivityVehicle(true);
        }
    }

    private void OnOutVehicle(VehicleInfo veh)
    {
        GroundVehicle ground = veh as GroundVehicle;
        if (ground != null && ground.linkToController != null)
        {
            ground.linkToController.UserControl = false;
            ground.linkToController.ResetInput();
        }
        UIGamePanel.I.CarUI(false);
        VehicleIconSetActive(false);
        if (OutVeh != null)
        {
            OutVeh(veh);
        }
        if (ActivityVehicle != null)
        {
            ActivityVehicle(false);
        }
    }
}
