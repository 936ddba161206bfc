/*
 * Draws race markers on the map and drives the guide arrow for the player's race. Start waits for
 * RaceController's OnStartRace. Init then subscribes to checkpoint changes, leaving or entering
 * the vehicle, race end or interruption, and car death, and adds a map marker to each rival.
 * OnSetCheckPoint keeps exactly one checkpoint marker, moving it and the arrow target to each new
 * checkpoint. OnFinish clears the arrow, destroys the markers and removes the handlers that Init
 * added.
 */
using GameMaps;
using SOLTAZO;
using UnityEngine;

public class RaceRadar : MonoBehaviour {
    public Sprite                 checkPointSprite;
    public Sprite                 rivalSprite;
    private MappedObject          CP;
    private MappedObject[]        Rivals;
    private Transform             transformCheckPoint;

    //===============================================================================

    private void Start() {
        RaceController.I.OnStartRace += Init;
    }

    /// <summary>
    /// Hooks are set only once the race starts. OnFinish removes them again.
    /// </summary>
    private void Init() {
        RaceController.I.PlayerVeh.GO.GetComponent<RacePlayerVeh>().Change += OnSetCheckPoint;
        PlayerController.I.VehicleControl.OutVeh                           += OnExitVehicle;
        PlayerController.I.VehicleControl.InVeh                            += OnBackToVehicle;
        RaceController.I.OnInterruptRace                                   += OnFinish;
        RaceController.I.OnEndRace                                         += OnFinish;
        RaceController.I.PlayerVeh.GetComponent<CarLife>().OnDeath         += RemArrow;

        // One marker per NPC vehicle, indexed the same as NPCVehicles, so that OnFinish can
        // destroy them by index.
        Rivals = new MappedObject[RaceController.I.NPCVehicles.Length];
        for (int i = 0; i < RaceController.I.NPCVehicles.Length; i++) {
            Rivals[i]                 = RaceController.I.NPCVehicles[i].AddComponent<MappedObject>();
            Rivals[i].Sprite          = rivalSprite;
            Rivals[i].isAlwaysVisible = true;
            Rivals[i].isMapScaleable  = true;
        }

        // Shows the race's current checkpoint right away rather than waiting for the first Change
        // event.
        OnSetCheckPoint(RaceController.I.CheckPoint.transform);
    }

    private void OnExitVehicle(VehicleInfo car) {
        // Reacts only when the player leaves the race car while a race is running. The arrow is
        // then pointed back at the car instead of the checkpoint.
        if (car == RaceController.I.PlayerVeh && RaceController.I.RaceNow) {
            DialogViewer.I.ManualShow(StaticData.RUL ? "Вернитесь в машину, иначе проиграете гонку" : "Back to car or you'll lose the race",
                                      false, 10.0f);
            CheckPointArrow.Instance.Remove(transformCheckPoint);
            CheckPointArrow.Instance.AddTarget(RaceController.I.PlayerVeh.TF, new Vector3());
        }
    }

    /// <summary>
    /// Getting back into the race car hides the warning and returns the arrow to the checkpoint.
    /// </summary>
    private void OnBackToVehicle(VehicleInfo car) {
        if (car == RaceController.I.PlayerVeh) {
            DialogViewer.I.Hide();
            CheckPointArrow.Instance.Remove(RaceController.I.PlayerVeh.TF);
            CheckPointArrow.Instance.AddTarget(transformCheckPoint, new Vector3());
        }
    }

    /// <summary>
    /// Removes the old arrow target, then adds the new checkpoint raised 3 units. The previous
    /// marker component is destroyed before a new one is added, so only one checkpoint marker
    /// exists at a time. A null checkpoint only removes the arrow and leaves transformCheckPoint
    /// and CP as they were.
    /// </summary>
    private void OnSetCheckPoint(Transform checkPoint) {
        if (transformCheckPoint != null) {
            CheckPointArrow.Instance.Remove(transformCheckPoint);
        }
        if (checkPoint != null) {
            transformCheckPoint = checkPoint;
            CheckPointArrow.Instance.AddTarget(checkPoint, Vector3.up * 3.0f);
            Destroy(CP);
            CP                          = checkPoint.gameObject.AddComponent<MappedObject>();
            CP.isAlwaysVisible          = true;
            CP.Sprite                   = checkPointSprite;
            CP.isMapScaleable           = true;
        }
    }

    /// <summary>
    /// When the player's race car dies, the arrow stops pointing at it.
    /// </summary>
    private void RemArrow(GameObject sender) {
        CheckPointArrow.Instance.Remove(RaceController.I.PlayerVeh.TF);
    }

    private void OnFinish() {
        // FullClear removes every arrow target, not only the ones this class added.
        CheckPointArrow.Instance.FullClear();
        Destroy(CP);
        for (int i = 0; i < RaceController.I.NPCVehicles.Length; i++) {
            Destroy(Rivals[i]);
        }
        RaceController.I.PlayerVeh.GO.GetComponent<RacePlayerVeh>().Change -= OnSetCheckPoint;
        RaceController.I.PlayerVeh.GO.GetComponent<RacePlayerVeh>().End -= OnFinish;
        PlayerController.I.VehicleControl.OutVeh                           -= OnExitVehicle;
        PlayerController.I.VehicleControl.InVeh                            -= OnBackToVehicle;
        RaceController.I.PlayerVeh.GetComponent<CarLife>().OnDeath         -= RemArrow;

        RaceController.I.OnInterruptRace -= OnFinish;
        RaceController.I.OnEndRace       -= OnFinish;
    }

    /// <summary>
    /// Removes the Start subscription, which otherwise stays on RaceController.I.
    /// </summary>
    private void OnDestroy() {
        RaceController.I.OnStartRace -= Init;
    }
}
