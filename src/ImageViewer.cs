using UnityEngine;

/// <summary>
/// The screen's layers for images drawn over the game (targeters, markers): Places[i] is layer i.
/// </summary>
public class ImageViewer : MonoBehaviour
{
    public static ImageViewer I;

    public GameObject[] Places;

    private void Awake()
    {
        I = this;
    }
}
