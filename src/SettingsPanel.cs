/*
 * Shows on/off buttons for sound and music that match AudioController's volumes, and flips each
 * volume between 0 and 1 when its switch is used.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour {
    public GameObject SoundOnButton;
    public GameObject SoundOffButton;
    public GameObject MusicOnButton;
    public GameObject MusicOffButton;

    private void OnEnable() {
        CheckUI();
    }

    private void Start() {
        CheckUI();
    }

    private void CheckUI() {
        float vol = AudioController.SoundVolume;
        // Any volume above 0.00001 counts as on, so tiny nonzero values still show the on button.
        bool condition = vol > 0.00001f;

        SoundOnButton.SetActive(condition);
        SoundOffButton.SetActive(!condition);

        vol = AudioController.MusicVolume;
        condition = vol > 0.00001f;

        MusicOnButton.SetActive(condition);
        MusicOffButton.SetActive(!condition);
    }

    public void SwitchSound() {
        AudioController.SoundVolume = AudioController.SoundVolume > 0.00001f ? 0 : 1;
        CheckUI();
    }

    public void SwitchMusic() {
        AudioController.MusicVolume = AudioController.MusicVolume > 0.00001f ? 0 : 1;
        CheckUI();
    }
}
