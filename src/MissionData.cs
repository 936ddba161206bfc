using System;

[Serializable]
public class MissionData
{
    public int ID;
    /// <summary>
    /// Prefab path of the mission itself under StaticMissionData's mission prefabs folder.
    /// </summary>
    public string InnerPath;
    public int CountParts;
    public MissionPartData[] Parts;

    public bool GetPartPath(int id, out string path)
    {
        for (int i = 0; i < CountParts; i++)
        {
            if (Parts[i].ID == id)
            {
                path = Parts[i].InnerPath;
                return true;
            }
        }
        path = null;
        return false;
    }
}
