using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A car or a motorbike: driven through its controller, or by the traffic AI.
/// </summary>
public class GroundVehicle : VehicleInfo
{
    public GtaStyleCarController linkToController { get; private set; }
    public TSTrafficAI AI { get; private set; }
    public NavMeshObstacle Navigation { get; private set; }
    public Rigidbody RB { get; private set; }

    public VehicleDetails Details { get { return DetailsVehicle; } }
    public CarLife LifeControl { get { return LifeControlVehicle; } }

    protected override void Awake()
    {
        base.Awake();
        linkToController = GetComponent<GtaStyleCarController>();
        AI = GetComponent<TSTrafficAI>();
        Navigation = GetComponent<NavMeshObstacle>();
        RB = GetComponent<Rigidbody>();
    }
}
