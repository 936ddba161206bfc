/*
 * Static audio manager. The volume setters clamp to 0..1; sound volume drives AudioListener and
 * raises Change, while music volume is only stored. Registered sources and pooled one-shot sources
 * share the sources list, so Pause reaches both. PlaySoundAtPosition reuses a free pool element or
 * creates one, and ManualUpdate, which must be called each frame from outside, frees finished
 * non-looping ones. All state is static and is cleared when the active instance is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController I;
    public static event Action Change;

    [SerializeField]
    private AudioData[] settings = new AudioData[0];

    private static float soundVolume = 1f;
    private static float musicVolume = 1f;
    /// <summary>
    /// isPause is remembered so that sounds started during a pause begin paused.
    /// </summary>
    private static bool isPause;
    /// <summary>
    /// IDs keep rising across registrations and plays, so a reused pool element gets a new ID and a
    /// stale ID passed to RemoveSource no longer matches it.
    /// </summary>
    private static int nextID;
    private static readonly List<AudioSourceData> sources = new List<AudioSourceData>();
    private static readonly List<PoolElement<AudioSourceData>> pool = new List<PoolElement<AudioSourceData>>();

    public static float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            soundVolume = Mathf.Clamp01(value);
            ApplyVolume();
            if (Change != null)
                Change();
        }
    }

    /// <summary>
    /// Unlike SoundVolume, this setter applies the value to no source or listener here.
    /// </summary>
    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = Mathf.Clamp01(value);
            if (Change != null)
                Change();
        }
    }

    private void Awake()
    {
        I = this;
    }

    /// <summary>
    /// Only the current instance clears the shared lists, and only the lists: created GameObjects
    /// are not destroyed here.
    /// </summary>
    private void OnDestroy()
    {
        if (I != this)
            return;
        I = null;
        sources.Clear();
        pool.Clear();
    }

    /// <summary>
    /// Both values are set without raising Change.
    /// </summary>
    public static void SetVolume(float music, float sound)
    {
        musicVolume = Mathf.Clamp01(music);
        soundVolume = Mathf.Clamp01(sound);
        ApplyVolume();
    }

    private static void ApplyVolume()
    {
        AudioListener.volume = soundVolume;
    }

    public static void Pause(bool state)
    {
        isPause = state;
        for (int i = 0; i < sources.Count; i++)
        {
            AudioSourceData data = sources[i];
            // Sources flagged UnscaleTime keep playing through a pause, and destroyed sources are
            // skipped.
            if (data.UnscaleTime || data.AS == null)
                continue;
            if (state)
                data.AS.Pause();
            else
                data.AS.UnPause();
        }
    }

    /// <summary>
    /// Null and already registered sources are ignored. Registered sources are never added to the
    /// pool, so ManualUpdate never frees them.
    /// </summary>
    public static void RegisterSource(AudioSource source, bool unscaleTime)
    {
        if (source == null || FindSource(source) != null)
            return;
        var data = new AudioSourceData();
        data.AS = source;
        data.TF = source.transform;
        data.GO = source.gameObject;
        data.UnscaleTime = unscaleTime;
        data.UnLimit = true;
        data.ID = nextID++;
        sources.Add(data);
    }

    public static void UnRegisterSource(AudioSource source)
    {
        AudioSourceData data = FindSource(source);
        if (data != null)
            sources.Remove(data);
    }

    public static void RegisterFreeSource(out AudioSource source, bool unscaleTime)
    {
        var go = new GameObject("AudioSource");
        if (I != null)
            go.transform.SetParent(I.transform, false);
        source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        RegisterSource(source, unscaleTime);
    }

    /// <summary>
    /// An invalid settingsID or a missing instance gives a non-looping, fully 3D sound on scaled
    /// time. Example: a 1.5 s clip with lifeTime -1 gets LifeTime 1.5 and is freed once 1.5 s has
    /// accumulated in ManualUpdate. Looping sounds are UnLimit and stay until RemoveSource.
    /// </summary>
    public static int PlaySoundAtPosition(AudioClip clip, Vector3 position, int settingsID, float volume, float lifeTime = -1f)
    {
        AudioData setting = I != null && settingsID >= 0 && settingsID < I.settings.Length ? I.settings[settingsID] : null;
        PoolElement<AudioSourceData> element = GetFreeElement();
        AudioSourceData data = element.Value;
        element.IsFree = false;
        data.ID = nextID++;
        data.TF.position = position;
        data.AS.clip = clip;
        data.AS.volume = volume;
        data.AS.loop = setting != null && setting.Loop;
        data.AS.spatialBlend = setting != null ? setting.SpatialBlend : 1f;
        data.UnscaleTime = setting != null && setting.UnscaleTime;
        data.UnLimit = data.AS.loop;
        // A null clip with no lifeTime gets 0, so ManualUpdate frees it on its first pass.
        data.LifeTime = lifeTime >= 0f ? lifeTime : (clip != null ? clip.length : 0f);
        data.CurLifeTime = 0f;
        data.AS.Play();
        if (isPause && !data.UnscaleTime)
            data.AS.Pause();
        return data.ID;
    }

    /// <summary>
    /// Only busy elements can match, so the ID of a sound that has already finished does nothing.
    /// </summary>
    public static void RemoveSource(int id)
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (!pool[i].IsFree && pool[i].Value.ID == id)
            {
                Release(pool[i]);
                return;
            }
        }
    }

    public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
    {
        for (int i = 0; i < pool.Count; i++)
        {
            PoolElement<AudioSourceData> element = pool[i];
            AudioSourceData data = element.Value;
            if (element.IsFree || data.UnLimit)
                continue;
            data.CurLifeTime += data.UnscaleTime ? unscaledDeltaTime : deltaTime;
            if (data.CurLifeTime >= data.LifeTime)
                Release(element);
        }
    }

    /// <summary>
    /// Returns the first free element. When none is free, a new one is added to both pool and
    /// sources so that Pause reaches it. The pool never shrinks.
    /// </summary>
    private static PoolElement<AudioSourceData> GetFreeElement()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i].IsFree)
                return pool[i];
        }
        var go = new GameObject("PoolAudioSource");
        if (I != null)
            go.transform.SetParent(I.transform, false);
        var data = new AudioSourceData();
        data.GO = go;
        data.TF = go.transform;
        data.AS = go.AddComponent<AudioSource>();
        data.AS.playOnAwake = false;
        data.IsPool = true;
        var element = new PoolElement<AudioSourceData>(data);
        data.pool = element;
        pool.Add(element);
        sources.Add(data);
        return element;
    }

    /// <summary>
    /// The element stays in pool and sources; it is stopped, loses its clip and is marked free for
    /// reuse.
    /// </summary>
    private static void Release(PoolElement<AudioSourceData> element)
    {
        element.Value.AS.Stop();
        element.Value.AS.clip = null;
        element.IsFree = true;
    }

    /// <summary>
    /// Sources are matched by reference, and the result is null when the source is not registered.
    /// </summary>
    private static AudioSourceData FindSource(AudioSource source)
    {
        for (int i = 0; i < sources.Count; i++)
        {
            if (sources[i].AS == source)
                return sources[i];
        }
        return null;
    }
}
