using UnityEngine;

/// <summary>
/// The visible side of a fire arm: where it is held, where its shots leave from (TargetAim, else
/// the arm itself), and its flash, sounds and skin as its Settings allow. A TargetAim taken away
/// (the scope gives it back as null) returns to the arm's own muzzle.
/// </summary>
public class ViewFireArm : MonoBehaviour, IViewFireArm
{
    [SerializeField] private Transform targetAim;
    [SerializeField] private ViewGunSettings settings;
    [SerializeField] private ParticleSystem fire;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip shotClip;
    [SerializeField] private AudioClip reloadClip;
    [SerializeField] private AudioClip emptyClip;

    private Transform muzzle;

    public Transform TargetAim
    {
        get { return targetAim; }
        set { targetAim = value != null ? value : muzzle; }
    }

    void Awake()
    {
        muzzle = targetAim;
    }

    public ViewGunSettings Settings
    {
        get { return settings; }
        set { settings = value; }
    }

    public void PlayShot()
    {
        if(settings.Fire && fire != null)
        {
            fire.Play();
        }
        PlayAudio(shotClip);
    }

    public void PlayReload()
    {
        PlayAudio(reloadClip);
    }

    public void PlayEmptyShot()
    {
        PlayAudio(emptyClip);
    }

    public void PlayBetweenShots()
    {
        if(fire != null)
        {
            fire.Stop();
        }
    }

    public void FullStopView()
    {
        PlayBetweenShots();
        StopAudio();
    }

    public void StopAudio()
    {
        if(audioSource != null)
        {
            audioSource.Stop();
        }
    }

    public void GetAimPoint(out Vector3 pos, out Quaternion rot)
    {
        var tf = targetAim != null ? targetAim : transform;
        pos = tf.position;
        rot = tf.rotation;
    }

    public void SetParent(Transform tf)
    {
        transform.SetParent(tf, true);
    }

    public void LinkToAnchor(Transform tf)
    {
        transform.SetParent(tf, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void ChangeSkin(Material mat)
    {
        var renderers = GetComponentsInChildren<Renderer>(true);
        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sharedMaterial = mat;
        }
    }

    private void PlayAudio(AudioClip clip)
    {
        if(settings.Audio && audioSource != null && clip != null)
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
