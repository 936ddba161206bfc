/*
 * A scene-wide sprite registry reached through the static I, which Awake assigns, so readers
 * depend on its Awake having run.
 */
using UnityEngine;

public class SpriteData : MonoBehaviour
{
      public static SpriteData I;
      public Sprite AdVideoWatch;
      public Sprite Restart;
      public Sprite BonusCar;
      public Sprite Health;
      public Sprite Armor;
      public Sprite Money;
      public Sprite Gems;
      public Sprite House;
      public Sprite Ammo;

      public Sprite[] Shops;

      public enum SpriteRepairType
      {
            Car,
            Moto,
            Tank
      }
      public Sprite[] Weapons;
      public Sprite[] RepairSprite;
      public Sprite GetRepairSprite(SpriteRepairType type)
      {
            // Indexes by enum order (Car 0, Moto 1, Tank 2), so RepairSprite must keep that order
            // and hold at least three entries.
            return RepairSprite[(int)type];
      }

      private void Awake()
      {
            I = this;
      }
}
