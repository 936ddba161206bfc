using UnityEngine;

/// <summary>
/// The garage's door, opened by the Animator's "Open" flag.
/// </summary>
public class GarageDoor : MonoBehaviour
{
    [SerializeField] Animator Anim;

    public void OpenDoor()
    {
        if (Anim)
            Anim.SetBool("Open", true);
    }
}
