/*
 * Spawns the starting grid for a race. Spawn turns each grid position into an
 * InteractiveCreateZone on the InteractiveVehicleStore attached to this object, then creates a
 * vehicle in each zone. Zone 0 belongs to the player, who is placed beside that vehicle and seated
 * in it. Every other zone's vehicle is kept in Cars.
 */
using AreaArchitect;
using UnityEngine;

public class StartPositionInfo : MonoBehaviour
{
    public int     Car;
    public Color   color;
}

[System.Serializable]
public class StartPositionsData {
    public StartPositionData[] Positions;
    public int Count;
}

public class StartPositionsInfo : MonoBehaviour {
    [SerializeField] public    StartPositionsData  Grid;
    private                    InteractiveVehicleStore  spawner;
    public                     Vector3             Rotation;
    public                     GameObject[]        Cars;

    //==================================================================

    private void Awake() {
        // A grid needs at least the player's slot plus one rival.
        if (Grid == null || Grid.Positions.Length < 2) {
            Debug.LogError(GetType() + " error: grid is not release TransformToVector3 or empty");
        }
    }

    public void Spawn() {
        spawner = GetComponent<InteractiveVehicleStore>();
        spawner.InteractiveZones = new InteractiveCreateZone[Grid.Positions.Length];
        // One fewer than the grid size, because slot 0 is the player's vehicle.
        Cars                     = new GameObject[Grid.Positions.Length - 1];
        for (int i = 0; i < Grid.Positions.Length; i++) {
            spawner.InteractiveZones[i]          = new InteractiveCreateZone();
            spawner.InteractiveZones[i].Position = spawner.InteractiveZones[i].Center = Grid.Positions[i].Position;
            spawner.InteractiveZones[i].Rotation = Rotation;
            spawner.InteractiveZones[i].ID       = i;
            spawner.InteractiveZones[i].SetQua();
            if (i != 0) {
                // Rival vehicles fill Cars from index 0, so grid slot i lands at Cars[i − 1].
                Cars[i - 1] = spawner.CreateVehicleInZone(i, Grid.Positions[i].VehicleID, (int) Grid.Positions[i].VehicleCategory);
            }
            else {
                GroundVehicle vehicle =
                    spawner.CreateVehicleInZone(i, Grid.Positions[i].VehicleID, (int) Grid.Positions[i].VehicleCategory).GetComponent<GroundVehicle>();
                Vector3 vehPos = vehicle.transform.position;
                // Forward crossed with up points to the vehicle's left, so the player is moved 2
                // units to that side before being seated.
                vehPos += 2 * Vector3.Cross(vehicle.transform.forward, Vector3.up);
                Player.CurrentObjectPlayerControl.position = vehPos;
                PlayerController.I.VehicleControl.ForceSeatInVehicle(vehicle);
            }
        }
    }
}
