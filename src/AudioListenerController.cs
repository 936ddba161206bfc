using UnityEngine;

public class AudioSourceInfo
{
    public AudioClip Clip;
    public AudioData SettingsSource;
    public Vector3 Pos;
}

public class AudioSourceData
{
    public Transform TF; //Transform AS
    public GameObject GO; //GameObject AS
    public AudioSource AS; //AudioSource
    public 	PoolElement<AudioSourceData> pool; //Pool element link

    public float LifeTime; // Время жизни звука
    public float CurLifeTime; //Текущее время жизни звука
    public bool UnscaleTime; // игнорирует время Time.dt
    public bool IsPool;
    public bool UnLimit;

    public int ID;
}

public class AudioListenerController : MonoBehaviour {

    private Transform selfTransform;
    public static AudioListenerController I;
    void Awake()
    {
        selfTransform = transform;
        I = this;
    }

    void LateUpdate ()
    {
        // LateUpdate runs after every Update, so this reads positions already moved this frame.
        selfTransform.position = Player.CurrentObjectPlayerControl.position;
        selfTransform.rotation = FreeLookCam.I.thisTrans.rotation;
    }
}
