/*
 * Routes effects that reach a character to handlers by effect type. Awake finds the CharacterInfo
 * on the same object and builds the handler table, where slot 0 holds a damage handler bound to
 * the character's LifeControl. That handler ignores any effect that is not a DamageEffect, scales
 * the damage by the hit limb's factor and passes it to the damage receiver. SetEffect and
 * SetEffects hand effects to the base class unchanged. The explicit IEffectReceiver members return
 * the inherited Owner and CanTakeEffects.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterEffectReceiver: EffectReceiver<MyEffect>, IEffectReceiver
{
	private class CharacterDamageReceiver : IEffectTest<MyEffect>
	{
		private IDamageReceiver dmgReceiver;

		private CharacterInfo character;

		public CharacterDamageReceiver()
		{
		}

		public CharacterDamageReceiver(CharacterInfo _character,IDamageReceiver receiver)
		{
			character = _character;

			SetReceiver(receiver);
		}

		public void SetReceiver(IDamageReceiver receiver)
		{
			dmgReceiver = receiver;
		}

		public void Set(MyEffect effect,GameObject target)
		{
			var damageEffect = effect as DamageEffect;

			if(damageEffect == null)
			{
				return;
			}

			// A null target, or one without CharacterLimb, keeps factor 1. With the head default
			// of 2, Damage 20 deals 40. The effect gets its own value back afterwards, so the same
			// instance deals 20 again on its next hit.
			float damage = damageEffect.Damage;
			if(target != null)
			{
				var limb = target.GetComponent<CharacterLimb>();
				float percent = limb == null ? 1 : limb.PercentDamage;
				damageEffect.Damage *= percent;
			}

			damageEffect.SetDamage(dmgReceiver);
			damageEffect.Damage = damage;
		}
	}

	private class CharacterPhysicsForceReceiver : IEffectTest<MyEffect>
	{
		public CharacterPhysicsForceReceiver()
		{
		}

		public void Set(MyEffect effect,GameObject target)
		{
		}
	}

	CharacterInfo character;

    public CharacterEffectReceiver()
        : base()
	{

	}

	/// <summary>
	/// The damage handler reads character.LifeControl here, once. Whatever that field holds when
	/// this Awake runs stays the damage receiver for the life of this component.
	/// </summary>
	void Awake()
	{
		character = GetComponent<CharacterInfo>();

		InitReceivers();
	}

	public override void SetEffects(MyEffect[] effects,GameObject target)
	{
		base.SetEffects(effects,target);
	}

	public override void SetEffect(MyEffect effect,GameObject target)
	{
		base.SetEffect(effect,target);
	}

	void InitReceivers()
	{
		// The table has one slot per effect type, indexed by type number. Only slot 0 is filled
		// here.
		effectReceivers = new IEffectTest<MyEffect>[MyEffect.CountTypeEffects];

		effectReceivers[0] = new CharacterDamageReceiver(character,character.LifeControl);

		// The dictionary is built as a new copy of defUniqueEffects, so entries added here leave
		// the shared defaults untouched.
		uniqueEffectReceivers = new Dictionary<int,IEffectTest<MyEffect> >(defUniqueEffects);
	}

	IOwner IEffectReceiver.Owner
	{
		get
		{
			return Owner;
		}
	}

	bool IEffectReceiver.CanTakeEffects
	{
		get
		{
			return CanTakeEffects;
		}
	}
}
