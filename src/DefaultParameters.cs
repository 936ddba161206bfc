using UnityEngine;

/// <summary>
/// Where and from which prefab a visual effect is created; built from a transform it is also
/// parented to it.
/// </summary>
public class DefaultParameters
{
    public Vector3 Position;
    public Quaternion Rotation;
    public Transform Parent;
    public string namePrefab;

    public DefaultParameters(Vector3 position, Quaternion rotation)
    {
        Position = position;
        Rotation = rotation;
    }

    public DefaultParameters(Transform tf)
    {
        Position = tf.position;
        Rotation = tf.rotation;
        Parent = tf;
    }
}
