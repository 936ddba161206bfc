/*
 * Marks one body part: in Awake it makes its collider a trigger and takes the default damage
 * factor for its limb type. CharacterDamageReceiver multiplies damage by that factor. Init, called
 * by CharacterInfo, sets the main receiver that the receiver properties forward to.
 */
using UnityEngine;
using Koyaanisqatsi;

/// <summary>
/// Конечность, прерасает хит только ложь или истина
/// </summary>
public class CharacterLimb : MonoBehaviour
{
	#region Settings

	/// <summary>
	/// The defaults array is indexed by (int)Limb, so the enum values must run from 0 to this count
	/// minus 1.
	/// </summary>
	public static readonly int CountCharacterLimb = System.Enum.GetValues(typeof(TypeCharacterLimb)).Length;

	/// <summary>
	/// Базовый 1f.
	/// </summary>
	static private float[] defPercentsDmg;

	private float percentDamage;

	#endregion

	public TypeCharacterLimb Limb;

	private IReceiver mainReceiver;

	private Collider cld;

	[System.NonSerialized][HideInInspector]public GameObject GO;

	/// <summary>
	/// Any enum value not assigned here keeps 0, so such a limb takes no damage until its factor is
	/// set.
	/// </summary>
	static CharacterLimb()
	{
		defPercentsDmg = new float[CountCharacterLimb];

		defPercentsDmg[(int)TypeCharacterLimb.Head] = 2f;
		defPercentsDmg[(int)TypeCharacterLimb.Heart] = 0.1f;
		defPercentsDmg[(int)TypeCharacterLimb.Liver] = 0.7f;
		defPercentsDmg[(int)TypeCharacterLimb.Kidneys] = 0.1f;

		defPercentsDmg[(int)TypeCharacterLimb.Tommy] = 0.5f;
		defPercentsDmg[(int)TypeCharacterLimb.Body] = 1f;
		defPercentsDmg[(int)TypeCharacterLimb.Leg] = 1.5f;
	}

	/// <summary>
	/// Negative values become 0; for example, -0.5 is stored as 0.
	/// </summary>
	public float PercentDamage
	{
		get
		{
			return percentDamage;
		}
		set
		{
			percentDamage = (value < 0) ? 0 : value;
		}
	}

	/// <summary>
	/// Needs a Collider on the same object; it is forced to be a trigger. The factor is reset to
	/// its type default each time Awake runs.
	/// </summary>
	void Awake()
	{
		percentDamage = defPercentsDmg[(int)Limb];

		GO = gameObject;

		cld = GO.GetComponent<Collider>();

		cld.isTrigger = true;
	}

	/// <summary>
	/// Must run before the receiver properties are read, because they all dereference mainReceiver.
	/// </summary>
	public void Init(IReceiver _mainReceiver)
	{
		mainReceiver = _mainReceiver;
	}

	#region IReceiver

	public ICollisionReceiver CollisionReceiver
	{
		get
		{
			return mainReceiver.CollisionReceiver;
		}
	}

	public IEffectReceiver EffectReceiver
	{
		get
		{
			return mainReceiver.EffectReceiver;
		}
	}

	public IMeleeHitReceiver MeleeHitReceiver
	{
		get
		{
			return mainReceiver.MeleeHitReceiver;
		}
	}

	public IRangeHitReceiver RangeHitReceiver
	{
		get
		{
			return mainReceiver.RangeHitReceiver;
		}
	}

	#endregion
}
