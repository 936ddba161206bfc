/*
 * Plays hurt and death sounds for the player. onEnable subscribes the handlers to LifeControl's
 * TakenDamage and OnDeath after the base enable logic runs, and onDisable removes the same
 * handlers. Nothing is subscribed when the character has no LifeControl.
 */
using UnityEngine;


public class PlayerSoundControl : CharacterSoundControl
{
    private ILifeEvents lifeEvents;
    private IDamageReceiver2 dmgReceiver;

    protected override void onDisable()
	{
        base.onDisable();

        CharacterInfo chara = GetComponent<CharacterInfo>();

        // This mirrors the check in onEnable, so the handlers removed are exactly the ones added.
        if (chara.LifeControl != null)
		{
            chara.LifeControl.TakenDamage -= TakeDMG;
            chara.LifeControl.OnDeath -= OLDDeath;
        }
    }

    protected override void onEnable()
	{
        base.onEnable();

        CharacterInfo chara = GetComponent<CharacterInfo>();

        if (chara.LifeControl != null)
		{
            chara.LifeControl.TakenDamage += TakeDMG;
            chara.LifeControl.OnDeath += OLDDeath;
        }
    }

    private void TakeDMG(object sender, DamageArgs args)
	{
        SoundPlayHurt();
    }

    private void Death(object sender, DeathArgs args)
    {
        SoundPlayDeath();
    }

    private void OLDDeath(object sender)
    {
        SoundPlayDeath();
    }
}
