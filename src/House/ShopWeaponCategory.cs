/*
 * Builds one shop entry per catalogue item of its subtype; each call to Init replaces ID, Name and
 * the whole model list.
 */
using System;
using System.Collections.Generic;

namespace House
{
    /// <summary>
    /// The weapons of one subtype, from the weapons catalogue.
    /// </summary>
    [Serializable]
    public class ShopWeaponCategory : TemplateCategory<ShopWeapon>
    {
        public WeaponsSubTypes Category;

        public override void Init()
        {
            WeaponData data = StaticDataObjects.Weapons.GetData((int)Category);
            ID = (int)Category;
            Name = data.Name;
            Models = new List<ShopWeapon>(data.Items.Length);
            for (int i = 0; i < data.Items.Length; i++)
                Models.Add(new ShopWeapon(Category, (WeaponsKinds)data.Items[i].ID, data.Items[i].Name));
        }
    }
}
