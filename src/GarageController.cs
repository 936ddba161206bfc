using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's garage: a vehicle driven in is kept in a slot of PD.CarTypes (slot to vehicle ID).
/// VehicleActionWithGarage reports the vehicle, its slot and true when it is put in.
/// </summary>
public class GarageController : MonoBehaviour
{
    public static GarageController I;

    public GarageDoor carDoor;
    [SerializeField] GameObject GarageObjects;

    public event Action<IdentifierClass, int, bool> VehicleActionWithGarage;

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        if (ControllerEnterToBuilding.I)
            ControllerEnterToBuilding.I.RegistryController(ObjectType.GARAGE, StaticData.RUL ? "ВЫ ХОТИТЕ ЗАЙТИ В ГАРАЖ?" : "DO YOU WANT TO ENTER GARAGE?", OnEnter);
    }

    void OnDestroy()
    {
        if (I == this)
            I = null;
    }

    public void Active(bool state)
    {
        if (GarageObjects)
            GarageObjects.SetActive(state);
    }

    void OnEnter(int id)
    {
        ShowGarageImmediate(PlayerController.I.VehicleControl.GetVehicle());
    }

    /// <summary>
    /// Puts the vehicle, when there is one, in the first free slot and shows the garage.
    /// </summary>
    public void ShowGarageImmediate(VehicleInfo vehicle)
    {
        if (vehicle != null)
        {
            Dictionary<int, int> slots = StaticData.PD.CarTypes;
            if (slots == null)
                slots = StaticData.PD.CarTypes = new Dictionary<int, int>();
            int slot = 0;
            while (slots.ContainsKey(slot))
                slot++;
            slots[slot] = vehicle.ID.ID;
            PlayerController.I.VehicleControl.GetOutOfVehicle();
            vehicle.gameObject.SetActive(false);
            StaticData.SavePlayerData();
            if (VehicleActionWithGarage != null)
                VehicleActionWithGarage(vehicle.ID, slot, true);
        }
        Active(true);
    }
}
