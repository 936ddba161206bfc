using System;
using UnityEngine;

/// <summary>
/// A vehicle that characters get into: its catalogue ID, category, seats and life.
/// </summary>
public class VehicleInfo : MonoBehaviour, IReceiver
{
    /// <summary>ID is the kind in the catalogue, Type the CategoryVehicle.</summary>
    public IdentifierClass ID = new IdentifierClass();
    public CategoryVehicle VehicleType;

    public Action<VisualGetInCar> VechicleAddPass;
    public Action<VisualGetInCar> VechicleRemovePass;

    public VehicleDetails DetailsVehicle { get; private set; }
    public CarLife LifeControlVehicle { get; private set; }
    public Transform TF { get { return transform; } }
    public GameObject GO { get { return gameObject; } }
    public IMeleeHitReceiver MeleeHitReceiver { get { return null; } }
    public IRangeHitReceiver RangeHitReceiver { get { return null; } }
    public ICollisionReceiver CollisionReceiver { get { return null; } }
    public IEffectReceiver EffectReceiver { get; private set; }

    protected virtual void Awake()
    {
        DetailsVehicle = GetComponent<VehicleDetails>();
        LifeControlVehicle = GetComponent<CarLife>();
        EffectReceiver = GetComponent<VehicleEffectReceiver>();
    }

    public bool CheckID(int category, int kind)
    {
        return ID.Type == category && ID.ID == kind;
    }
}
