using System.Reflection;
using UnityEngine;

public static class ComponentHelper
{
    /// <summary>
    /// Copies the instance fields of other, its base classes' included, onto comp, which must be of
    /// the same type or a subtype.
    /// </summary>
    public static Component GetCopyOf(Component comp, Component other)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        for (System.Type type = other.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            FieldInfo[] fields = type.GetFields(flags);
            for (int i = 0; i < fields.Length; i++)
                fields[i].SetValue(comp, fields[i].GetValue(other));
        }
        return comp;
    }
}
