using UnityEngine;

/// <summary>
/// Cached vectors and rotations, and Transform look-ups by name.
/// </summary>
public static class TransEx
{
    public static readonly Vector3 V3Zero = Vector3.zero;
    public static readonly Vector3 V3One = Vector3.one;
    public static readonly Vector3 V3Up = Vector3.up;
    public static readonly Vector3 V3Down = Vector3.down;
    public static readonly Vector3 V3Forward = Vector3.forward;
    public static readonly Vector3 V3Right = Vector3.right;
    public static readonly Vector2 V2Zero = Vector2.zero;
    public static readonly Quaternion RotZero = Quaternion.identity;

    /// <summary>
    /// The first descendant named _name, searched depth first, or null.
    /// </summary>
    public static Transform FindTF(this Transform tf, string _name)
    {
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform child = tf.GetChild(i);
            if (child.name == _name)
            {
                return child;
            }
            Transform found = child.FindTF(_name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// The descendant named _name, or the transform itself when it has none.
    /// </summary>
    public static Transform FindAimTF(this Transform tf, string _name)
    {
        Transform aim = tf.FindTF(_name);
        return aim != null ? aim : tf;
    }
}
