/*
 * Serializable pairing of a GiftType with the sprite that shows it.
 */
using UnityEngine;

[System.Serializable]
public class BonusImages
{
    public GiftType Type;
    public Sprite GiftSprite;
}
