/*
 * Exposes the last awakened menu and its canvas root statically.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    public Transform CanvasRoot;

    private void Awake()
    {
        Instance = this;
    }
}
