/*
 * Plain data holders that pair a gift type, bonus kind and available count with a UI panel.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BonusInfo
{    
    public GiftType TypeGift;
    public BonusType TypeBonus;
    public int Available;
    public BonusPanel Panel;
}

public class BonusModule
{
    public BonusInfo Info;
    public BonusPanel Panel;

}
