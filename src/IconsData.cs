/*
 * Serves the Icons sprite array through static lookups on the last instance that ran Awake.
 */
using UnityEngine;

public class IconsData : MonoBehaviour {
	private static IconsData I;

	public Sprite[] Icons;
	void Awake () {
		I = this;
	}
	
	/// <summary>
	/// Only the two listed IDs are mapped. Any other string falls back to index 0. Returns null
	/// until an instance has run Awake.
	/// </summary>
	public static Sprite GetSpriteIconFormString (string ID) {
		if (I != null) {
			int find = 0;
			switch (ID) {
			case "MissionKillHuman":
				find = 0;
				break;
			case "MissionCarSteal":
				find = 1;
				break;
			}
			return I.Icons [find];
		}
		return null;
	}
    
    public static Sprite GetSpriteIconFormID (int ID) {
        if (I != null) {
            return I.Icons[ID];
        }
        return null;
    }
}
