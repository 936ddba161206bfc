/*
 * Tracks which weapon shop categories are unlocked. The defaults in records are overridden by
 * saved PlayerPrefs values and then pushed into the shop controller found under
 * ControllerEnterToBuilding. SetAvailableCategory unlocks one type, saves it, and pushes the
 * values again.
 */
using UnityEngine;

public class WeaponShopEnabler : MonoBehaviour
{
    public static WeaponShopEnabler I;

    private ControllerShopWeapons csw;

    /// <summary>
    /// Pistol and submachine start at 1 and the rest at 0. Each key names the value saved in
    /// PlayerPrefs.
    /// </summary>
    private RecordDataCategories[] records = new RecordDataCategories[]
        {
            new RecordDataCategories("WeaponCategoryPistol", 1, WeaponsSubTypes.PISTOL),
            new RecordDataCategories("WeaponCategoryRifle", 0, WeaponsSubTypes.RIFLE),
            new RecordDataCategories("WeaponCategorySubmachine", 1, WeaponsSubTypes.SUBMACHINE),
            new RecordDataCategories("WeaponCategoryShotgun", 0, WeaponsSubTypes.SHOTGUN),
            new RecordDataCategories("WeaponCategorySniper", 0, WeaponsSubTypes.SNIPER)
         };

    private void Awake()
    {
        if (I != null)
        {
            // A second instance removes only this component and keeps the first one in I.
            Destroy(this);
            return;
        }

        I = this;
    }

    private void Start()
    {
        csw = ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopWeapons>();

        for (int i = 0; i < records.Length; i++)
        {
            if (PlayerPrefs.HasKey(records[i].Key))
            {
                records[i].Value = PlayerPrefs.GetInt(records[i].Key);
            }
        }

        SetCategories();
    }

    private void SetCategories()
    {
        var list = csw.GetCategoriesList();

        // Each shop category gets the value of the first record with its type. Categories without
        // a record are left as they are.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < records.Length; j++)
            {
                if (records[j].Type == list[i].Category)
                {
                    csw.SetCategoryAvailable(i, records[j].Value);
                    break;
                }
            }
        }
    }

    public void SetAvailableCategory(WeaponsSubTypes category)
    {
        for (int i = 0; i < records.Length; i++)
        {
            if (records[i].Type == category)
            {
                // Stored as 1 and saved at once, so the unlock survives the next Start.
                records[i].Value = 1;
                PlayerPrefs.SetInt(records[i].Key, 1);
                PlayerPrefs.Save();
                SetCategories();
            }
        }
    }

    private class RecordDataCategories
    {
        public string Key;
        public int Value;
        public WeaponsSubTypes Type;

        public RecordDataCategories(string _key, int _value, WeaponsSubTypes _type)
        {
            Key = _key;
            Value = _value;
            Type = _type;
        }
    }
}
