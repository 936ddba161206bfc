/*
 * Holds the minimap camera above the player at its starting height, looking straight down and
 * turning with the main camera's yaw.
 */
using UnityEngine;

public class MiniMapCameraFollow : MonoBehaviour
{
    private Transform thisTrans;
    private float height;

    private Vector3 tmpV3;

    private void Awake()
    {
        thisTrans = transform;
        height = thisTrans.position.y;
    }

    private void LateUpdate()
    {
        // With no player object or player info, tmpV3 keeps last frame's position.
        if (Player.CurrentObjectPlayerControl == null)
        {
            if (Player.Info != null)
            {
                tmpV3 = Player.Info.TF.position;
            }
        }
        else
        {
            tmpV3 = Player.CurrentObjectPlayerControl.position;
        }
        tmpV3.y = height;
        thisTrans.position = tmpV3;

        tmpV3 = CameraSwitcher.Instance.MainCamera.camTrans.eulerAngles;
        // Pitch 90 points the camera down. Zero roll keeps it level.
        tmpV3.x = 90;
        tmpV3.z = 0;
        thisTrans.eulerAngles = tmpV3;
    }
}
