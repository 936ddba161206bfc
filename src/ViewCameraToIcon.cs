/*
 * Moves the view camera over an active icon, taking the icon's x and z while keeping its own
 * height, and then zooms the map.
 */
using UnityEngine;

public class ViewCameraToIcon : MonoBehaviour
{
    public Transform ViewCamera;
    public Transform Icon;

    public void ClickToIcon()
    {
        if ((ViewCamera != null) && (Icon != null) && (Icon.gameObject != null) && (Icon.gameObject.activeInHierarchy))
        {
            ViewCamera.position = new Vector3(Icon.position.x, ViewCamera.position.y, Icon.position.z);
            GameMaps.NewMapController.SizeToZoomed();
        }
    }
}
