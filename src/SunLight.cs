using UnityEngine;

public class SunLight : MonoBehaviour {

    /// <summary>
    /// Holds the most recently awoken instance; it is null until an Awake has run.
    /// </summary>
    public static SunLight I;
  
    private void Awake () {
        I = this;
	}

}
