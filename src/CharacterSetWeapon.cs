using UnityEngine;
using System.Collections;

public class CharacterSetWeapon : MonoBehaviour
{
	// Используется для ставновки стандартного оружия персонажу.
	[SerializeField] bool SetCurrentWeapon;
	public WeaponsKinds IsCurrentSetWeapon;
	public int SkinCurrentSetWeapon;

	/// <summary>
	/// One-shot setup: gives the chosen weapon 100 ammo with no ammo limit, makes it current with
	/// the given skin, then removes this component.
	/// </summary>
	private IEnumerator Start()
	{
		// Если персонаж сразу стоит на сцене - функции в Start'е отрабатываются со сбитым порядком,
		// и идет обращение к не инициализированным элементам. Поэтому задержка на 1 кадр.

		yield return null;

		var inventory = GetComponent<CharacterInventory>();

		if(SetCurrentWeapon && inventory != null)
		{
			inventory.Weapons.AddWeapon(IsCurrentSetWeapon);
			inventory.Weapons.AddWeaponAmmo(IsCurrentSetWeapon,100,true);
			inventory.Weapons.SetLimitedAmmo(IsCurrentSetWeapon,false);
			inventory.Weapons.SetCurrentWeapon(IsCurrentSetWeapon);
			inventory.Weapons.CurrentWeapon.SkinID = SkinCurrentSetWeapon;
		}

		Destroy(this);
	}
}
