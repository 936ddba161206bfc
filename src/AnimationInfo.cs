/*
 * Pairs a name with a state override and a clip; ChangeEditorToGameClipName renames an assigned
 * clip to that name and skips a null clip.
 */
using System;
using UnityEngine;

[Serializable]
public struct AnimationInfo
{
    public string Name;
    public StateOverrideAnimation State;
    public AnimationClip Clip;

    public void SaveEditorClipName()
    {
    }

    public void ChangeEditorToGameClipName()
    {
        if (Clip != null)
        {
            Clip.name = Name;
        }
    }

    public void ChangeGameToEditorClipName()
    {
    }
}
