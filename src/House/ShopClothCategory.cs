using System;
using System.Collections.Generic;

namespace House
{
    /// <summary>
    /// The clothes of one subtype, from the clothes catalogue; masks cost less than costumes.
    /// </summary>
    [Serializable]
    public class ShopClothCategory : TemplateCategory<ShopCloth>
    {
        public ClothesSubTypes Category;

        public override void Init()
        {
            ClothData data = StaticDataObjects.Clothes.GetData((int)Category);
            ID = (int)Category;
            Name = data.Name;
            int price = Category == ClothesSubTypes.MASKS ? 3000 : 5000;
            Models = new List<ShopCloth>(data.Items.Length);
            for (int i = 0; i < data.Items.Length; i++)
                Models.Add(new ShopCloth(Category, (ClothKinds)data.Items[i].ID, price));
        }
    }
}
