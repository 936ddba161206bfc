using System;
using UnityEngine;

public class PackagesControl : MonoBehaviour {

    /// <summary>
    /// Количество видов пакетов
    /// </summary>
    public const int CountTypePackages = 2;          // Количество видов пакетов
    private Healther PlayerHealther;                 // Игровые данные об игроке
    public static PackagesControl I;                 // Текущий экземпляр

    public Action<int, int> Change;
     

	#region Check packages
	private bool CheckCountHP
	{
		// A kit can be used only while alive and below the maximum.
		get { return PlayerHealther.isLived && PlayerHealther.HP < PlayerData.MaxPlayerHealth; }
	}

	private bool CheckCountArmor
	{
        get
        {
            return PlayerHealther.isLived && PlayerHealther.ARMOR < PlayerData.MaxPlayerArmor;
        }
    }

	#endregion

    /// <summary>
    /// Количество аптечек
    /// </summary>
    public int PackageHealth {
		get{ return StaticData.PD.CountHealthPackage; }
		set{ 
			StaticData.PD.CountHealthPackage = value;
			if (Change != null) Change((int)TypePackage.FirstAid, StaticData.PD.CountHealthPackage);
		}
	}
	/// <summary>
	/// Количество брони
	/// </summary>
	public int PackageArmor {
		get{ return StaticData.PD.CountArmorPackage; }
		set{ 
			StaticData.PD.CountArmorPackage = value;
			if (Change != null) Change((int)TypePackage.Armor, StaticData.PD.CountArmorPackage);
		}
	}
		
	/// <summary>
	/// Использовать пакет с бронёй.
	/// </summary>
	public void UseArmorPackage() {
        if (CheckCountArmor && PackageArmor > 0)
        {
            // The decrement goes through the property setter, so Change is raised.
            PackageArmor--;

            // An armour kit refills armour to the maximum; it does not add a fixed amount.
            PlayerHealther.ARMOR = PlayerData.MaxPlayerArmor;
        }
    }
	/// <summary>
	/// Использовать пакет с аптечкой.
	/// </summary>
	public void UseHealthPackage() {
        if (CheckCountHP && PackageHealth > 0)
        {
            PackageHealth--;

            PlayerHealther.HP = PlayerData.MaxPlayerHealth;
        }
    }

    void Awake() {
		I = this;
	}

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
		// Read in Start so that PlayerController.I exists. The Use methods need Start to have run
		// first.
		PlayerHealther = PlayerController.I.ControlHealth.Healther;
	}
	/// <summary>
	/// Adds the package.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="count">Count.</param>
	public void AddPackage(TypePackage type, int count) {
		switch (type) {
		case TypePackage.FirstAid:
			// count is added as given, with no sign or range check.
			PackageHealth+=count;
			break;
		case TypePackage.Armor:
			PackageArmor+=count;
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Добавляем патроны
	/// </summary>
	/// <param name="idGun">id пистолета к к</param>
	/// <param name="count">Количество патронов</param>
	public void AddAmmo(int idGun, int count) {
	}
	/// <summary>
	/// Полцчение данных
	/// </summary>
	/// <param name="id">id объекта</param>
	/// <param name="count">количество данного объекта</param>
	/// <returns></returns>
	public bool GetData(int id, ref int count) {
		if (id >= CountTypePackages || id < 0)
			return false;
		switch (id)
		{
			case (int)TypePackage.FirstAid:
				count = PackageHealth;
				break;
			case (int)TypePackage.Armor:
				count = PackageArmor;
				break;
		}
		return true;
	}
}
