using UnityEngine;

/// <summary>
/// The character's state as a whole: a fall on death, and the reset to a standing, living
/// character.
/// </summary>
public class Character : MonoBehaviour
{
    private CharacterInfo info;
    private Healther life;

    private void Awake()
    {
        info = GetComponent<CharacterInfo>();
        life = GetComponentInChildren<Healther>(true);
    }

    private void OnEnable()
    {
        if (life != null)
        {
            life.OnDeath += OnDeath;
        }
    }

    private void OnDisable()
    {
        if (life != null)
        {
            life.OnDeath -= OnDeath;
        }
    }

    private void OnDeath(GameObject sender)
    {
        info.MoveControl.Input.AutoGetUp = false;
        info.MoveControl.SetFallState(CharacterFallState.FallBack);
    }

    /// <summary>
    /// Stands the character up; with resurrect, health is refilled first.
    /// </summary>
    public void SetDefault(bool resurrect)
    {
        if (resurrect)
        {
            life.SetMaxHP();
        }
        info.RB.velocity = TransEx.V3Zero;
        info.MoveControl.SetDefault();
    }

    public void SetDefault(Vector3 position, Quaternion rotation, bool resurrect)
    {
        info.TF.position = position;
        info.TF.rotation = rotation;
        SetDefault(resurrect);
    }
}
