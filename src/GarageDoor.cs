using UnityEngine;

/// <summary>
/// The garage's door, opened by the Animator's "Open" flag.
/// </summary>
public class GarageDoor : MonoBehaviour
{
    [SerializeField] Animator Anim;

    public bool IsOpen { get; private set; }

    public void OpenDoor()
    {
        IsOpen = true;
        if (Anim)
            Anim.SetBool("Open", true);
    }
}
