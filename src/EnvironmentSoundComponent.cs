/*
 * Plays looping city ambience on an AudioSource obtained from AudioController. The ambience stops
 * while the player is in a vehicle and resumes on exit, with the event subscriptions following
 * enable and disable.
 */
using UnityEngine;

public class EnvironmentSoundComponent : MonoBehaviour
{
    public AudioClip citySoundsClip;
    private AudioSource m_City;

    private void Start()
    {
        AudioController.RegisterFreeSource(out m_City, false);
        m_City.clip = citySoundsClip;
        // A spatialBlend of 0 makes the sound fully 2D, so its level ignores the listener's
        // position.
        m_City.spatialBlend = 0;
        m_City.loop = true;
        m_City.volume = 0.5f;
        m_City.Play();
    }

    private void OnGetInVehicle(VehicleInfo sender)
    {
        m_City.Stop();
    }

    private void OnGetOutOfVehicle(VehicleInfo sender)
    {
        m_City.Play();
    }

    private void OnEnable()
    {
        PlayerController.I.VehicleControl.InVeh += OnGetInVehicle;
        PlayerController.I.VehicleControl.OutVeh += OnGetOutOfVehicle;
    }

    private void OnDisable()
    {
        PlayerController.I.VehicleControl.InVeh -= OnGetInVehicle;
        PlayerController.I.VehicleControl.OutVeh -= OnGetOutOfVehicle;
    }
}
