/*
 * Plays a character's voice clips. Components are cached on each enable. SoundPlay picks the clip
 * from the NPC's gender and voice indices and plays it as a one-shot, so clips can overlap.
 */
using UnityEngine;

/// <summary>
/// Plays a character's voice: the clip is picked by the NPC's gender and voice from
/// NPC_HumanSoundsData and played on the character's AudioSource.
/// </summary>
public class CharacterSoundControl : MonoBehaviour
{
    protected AudioSource source;
    private NPC_AI_Main npcMain;

    void OnEnable()
    {
        onEnable();
    }

    void OnDisable()
    {
        onDisable();
    }

    protected virtual void onEnable()
    {
        // Fetched again on every enable, so components added or removed while disabled are picked
        // up.
        source = GetComponent<AudioSource>();
        npcMain = GetComponent<NPC_AI_Main>();
    }

    protected virtual void onDisable()
    {
    }

    public void SoundPlayHurt()
    {
        SoundPlay(NPC_HumanSoundList.hurt);
    }

    public void SoundPlayDeath()
    {
        SoundPlay(NPC_HumanSoundList.death);
    }

    public void SoundPlay(NPC_HumanSoundList sound)
    {
        if (source == null)
            return;

        // Index 0 is used when there is no NPC_AI_Main or its gender or voice is ItsEmpty;
        // otherwise the enum values serve as indices into NPC_HumanSoundsData.
        int gender = 0;
        int voice = 0;
        if (npcMain != null)
        {
            if (npcMain.npc_AI_Gender != NPC_AI_MGender.ItsEmpty)
                gender = (int)npcMain.npc_AI_Gender;
            if (npcMain.npc_AI_VoiceSelect != NPC_AI_MVoiceSelector.ItsEmpty)
                voice = (int)npcMain.npc_AI_VoiceSelect;
        }

        AudioClip clip = NPC_HumanSoundsData.GetClip(gender, voice, (int)sound);
        // A missing clip plays nothing.
        if (clip != null)
            source.PlayOneShot(clip);
    }
}
