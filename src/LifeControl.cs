using UnityEngine;

/// <summary>
/// Base of the components that hold a life.
/// </summary>
public class LifeControl : MonoBehaviour
{
    protected ILife life;
}
