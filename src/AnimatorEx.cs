/*
 * Checks whether an Animator has a parameter with the given name hash by scanning its parameters.
 */
using UnityEngine;

public static class AnimatorEx
{
    /// <summary>
    /// The scan is linear and returns false for an animator with no parameters.
    /// </summary>
    public static bool HasParameterEx(this Animator anim, int hash)
    {
        AnimatorControllerParameter[] parameters = anim.parameters;
        for (int i = 0; i < parameters.Length; i++)
        {
            if (parameters[i].nameHash == hash)
            {
                return true;
            }
        }
        return false;
    }
}
