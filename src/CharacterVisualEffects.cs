/*
 * Spawns one blood effect from the prefab as a child of the character and shows it when the
 * Healther on this object reports damage. SetBloodHit can also move it to a hit point. Awake
 * creates the effect and applies the inspector's Bind setting.
 */
using UnityEngine;

public class CharacterVisualEffects : MonoBehaviour
{
	#region Tools

	private class Effect
	{
		public GameObject GO;
		public Transform TF;

		/// <summary>
		/// The instance is reparented while keeping its world pose, then its local position and
		/// rotation are set to the given values.
		/// </summary>
		public Effect(GameObject prefab,Transform parent,Vector3 defLocalPos = default(Vector3),Quaternion defLocalRot = default(Quaternion))
		{
			GO = Instantiate(prefab);
			TF = GO.transform;
			TF.SetParent(parent,true);
			TF.localPosition = defLocalPos;
			TF.localRotation = defLocalRot;
		}
	}
	
	#endregion

	#region Hit Blood

	public GameObject Prefab_HitBlood;

	// Экземпляр визуального эффекта кровищи.
	Effect hitBlood;

	#endregion

	private void Awake()
	{
		if(Prefab_HitBlood)
		{
			hitBlood = new Effect(Prefab_HitBlood,transform);
		}

		// Needs a Healther on this object, since SetBind subscribes to it.
		SetBind(Bind);
	}

	public bool Bind = true;

	/// <summary>
	/// Removes the handler before adding it, so repeated true calls leave one subscription. The
	/// field keeps the last state.
	/// </summary>
	public void SetBind(bool state)
	{
		var health = GetComponent<Healther>();

		health.TakenDamage -= OnTakeDamage;

		if(state)
		{
			health.TakenDamage += OnTakeDamage;
		}

		Bind = state;
	}

	public void SetBloodHit(Vector3 pos)
	{
		InnerSetBloodHit(pos);
	}
	
	/// <summary>
	/// Shows the blood where it already is. This needs a blood prefab, because without one hitBlood
	/// is null.
	/// </summary>
	public void SetBloodHit()
	{
		InnerSetBloodHit(hitBlood.TF.position);
	}

	void InnerSetBloodHit(Vector3 pos)
	{
		hitBlood.TF.position = pos;
		hitBlood.GO.SetActive(true);
	}

	/// <summary>
	/// Shows the blood where it already is. It is not moved here. Without a blood prefab nothing is
	/// shown.
	/// </summary>
	void OnTakeDamage(object sender,DamageArgs args)
	{
		if(hitBlood != null)
		{
			InnerSetBloodHit(hitBlood.TF.position);
		}
	}
}
