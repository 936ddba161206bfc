using UnityEngine;

/// <summary>
/// A map icon kept over its target at its own height.
/// </summary>
public class IconFollower : MonoBehaviour
{
    private Transform target;

    public void InitScr(Transform target)
    {
        this.target = target;
    }

    private void LateUpdate()
    {
        if (target != null)
        {
            transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
        }
    }
}
