/// <summary>
/// The marker over a hallway enemy, seen through the player's camera.
/// </summary>
public class NewTargeter : TargeterController
{
    private void Awake()
    {
        combatCam = FreeLookCam.I.cam;
    }
}
