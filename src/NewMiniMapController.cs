/*
 * Minimap component whose Show method has an empty body.
 */
using UnityEngine;

public class NewMiniMapController : MonoBehaviour
{
    public void Show(bool state)
    {

    }
}
