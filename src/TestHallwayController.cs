using UnityEngine;

/// <summary>
/// The hallway shoot-out scene's controller; it gives the legacy Weapon the player's hallway
/// controller.
/// </summary>
public class TestHallwayController : MonoBehaviour
{
    public static TestHallwayController I;

    public MainCharacterHallwayController mainCharacterCtrl;

    void Awake()
    {
        I = this;
    }
}
