using System;

[Serializable]
public class MissionPartData
{
    public int ID;
    /// <summary>
    /// Prefab path under StaticMissionData's mission prefabs folder.
    /// </summary>
    public string InnerPath;
}
