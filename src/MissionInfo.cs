using System;
using UnityEngine;

/// <summary>
/// A story mission of the mission tree: its data, the order of its parts (TreeParts) and its state.
/// </summary>
[Serializable]
public class MissionInfo
{
    public bool ClearForNewVersion;
    public MissionData Data;
    public StaticMissionData.BindMissionParts[] TreeParts;
    [NonSerialized]
    public MissionState State;

    /// <summary>
    /// The part that follows part id; a negative id gives the first part, and -1 means no part is
    /// left.
    /// </summary>
    public int NextPart(int id)
    {
        if (id < 0)
            return TreeParts[0].Core;

        for (int i = 0; i < TreeParts.Length; i++)
        {
            if (TreeParts[i].Core == id)
                return TreeParts[i].Count > 0 ? TreeParts[i].Binders[0] : -1;
        }
        return -1;
    }

    public GameObject Create()
    {
        return UnityEngine.Object.Instantiate(StaticMissionData.Get(Data.InnerPath));
    }
}
