/*
 * Keeps the audio controller's volumes and the saved player data in step in both directions. On
 * enable, on start and after the player data finishes loading, it pushes the music and sound
 * volumes into AudioController. When AudioController raises Change, it copies the volumes back.
 * Each frame it advances the controller with scaled and unscaled deltas.
 */
using UnityEngine;

[RequireComponent(typeof(AudioController))]
public class AudioSettings : MonoBehaviour
{
    private void Start()
    {
        AudioController.Pause(GameController.Paused);
        AudioController.SetVolume(StaticData.PD.Music, StaticData.PD.Sound);
    }

    private void Update()
    {
        AudioController.ManualUpdate(TimeManager.TimeDeltaTime, TimeManager.UnscaledDeltaTime);
    }

    private void OnEnable()
    {
        // Reloaded player data carries new volumes, so they are reapplied once loading ends.
        StaticData.EndLoadPD += OnEndLoad;
        AudioController.Change += OnChangeAudio;
        AudioController.SetVolume(StaticData.PD.Music, StaticData.PD.Sound);
    }

    private void OnDisable()
    {
        StaticData.EndLoadPD -= OnEndLoad;
        AudioController.Change -= OnChangeAudio;
    }

    private void OnEndLoad()
    {
        AudioController.SetVolume(StaticData.PD.Music, StaticData.PD.Sound);
    }

    private void OnChangeAudio()
    {
        StaticData.PD.Sound = AudioController.SoundVolume;
        StaticData.PD.Music = AudioController.MusicVolume;
    }
}
