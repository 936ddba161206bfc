/*
 * Provides string-keyed local load and save operations and hooks its Save routine into the
 * StaticData.EndSavePD event.
 */
using UnityEngine;

public class SaveLoadApple : ILocalLoad<string, string>, ILocalSave<string>
{
    public SaveLoadApple() 
    {
        StaticData.EndSavePD -= Save;
        StaticData.EndSavePD += Save;
    }

    public void DeleteElement(string key)
    {
        // Deleting means storing an empty string through Set.
        Set(key, string.Empty);
    }

    void Save()
    {
        
    }
    
    public string Get(string key, string defaultValue)
    {
        return null;
    }

    public void Set(string key, string value)
    {
        
    }
}
