/*
 * Saves player data on a timer. Update calls StaticData.SavePlayerData once unscaled time reaches
 * nextSaveTime, unless Stop is set. ResetTimer moves that time forward on Start and whenever
 * StaticData raises EndSavePD.
 */
using UnityEngine;
public class SaveDataController : MonoBehaviour
{
    
    public static SaveDataController I;
    private bool isChange;
    private float nextSaveTime;
    [SerializeField]
    private float timeChangeData =10;
    private bool stop;
    public bool Stop {
        get {
            return stop;
        }
        set {
            stop = value;
        }
    }
    private void OnValidate() {
        if (timeChangeData<0) { timeChangeData = 10; }
    }
    void Awake () {
        I = this;
	}

    private void Start() {
        ResetTimer();
    }
    public static void ResetTimer() {
        if (I != null) {
            // Unscaled time keeps time-scale changes from stretching the interval. For example, at
            // 5 seconds with an interval of 10, the next save is due at 15.
            I.nextSaveTime = Time.unscaledTime + I.timeChangeData;
        }
    }
    private void OnEnable() {
        StaticData.EndSavePD += ResetTimer;
    }
    private void OnDisable() {
        StaticData.EndSavePD -= ResetTimer;
    }
    void Update () {

        if (stop) { return; }
        if (nextSaveTime <= Time.unscaledTime) {
            StaticData.SavePlayerData();
        }
	}
}
