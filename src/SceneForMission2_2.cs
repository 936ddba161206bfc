/*
 * Teleports the player to PlayerPosition on Start, plays dialog 1/3 on request, and keeps a follow
 * flag that SetFollowZed sets and nothing here clears.
 */
using UnityEngine;

public class SceneForMission2_2 : MonoBehaviour
{
    [SerializeField] private Transform PlayerPosition;
    
    private bool IsFollowZed = false;
    
    void Start()
	{
        Tutorial.CharacterHelper.Teleport(PlayerPosition);
    }

    public bool FollowZed()
    {
        return IsFollowZed;
    }

    public void SetFollowZed()
    {
        IsFollowZed = true;
    }
    
    public void Dialog1()
    {
        MissionsDialogs.PlayDialog(1, 3, null);
    }
}
