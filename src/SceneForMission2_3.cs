/*
 * Teleports the player to PlayerPosition on Start and plays dialog 1/5 when Dialog1 is called.
 */
using UnityEngine;

public class SceneForMission2_3 : MonoBehaviour
{
    [SerializeField] private Transform PlayerPosition;

    // Use this for initialization
    void Start()
    {
        Tutorial.CharacterHelper.Teleport(PlayerPosition);
    }

    public void Dialog1()
    {
        MissionsDialogs.PlayDialog(1, 5, null);
    }
}
