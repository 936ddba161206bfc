/*
 * Lays the bonus set out over two fixed arrays of BonusPanel slots, in dictionary order. InMoment
 * bonuses take quick slots and ByTime bonuses take time slots. SetAllBonuses fills each used slot
 * and subscribes it to its container's tick and time-out events. CheckBonuses later walks the
 * dictionary the same way, so slot n keeps matching the n-th bonus of its kind while the
 * dictionary is unchanged. Bonuses beyond the slot count get no panel.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIBonusesPanel : IPanelElementUI
{
    [Header("Containers")]
    [SerializeField]
    BonusPanel[] QuickBonusesContainers;
    [SerializeField]
    BonusPanel[] TimeBonusesContainers;
    [Header("Panel and button")]
    [SerializeField]
    GameObject BonusesMainPanel;
    [SerializeField]
    Sprite m_ButtonOn;
    [SerializeField]
    Sprite m_ButtonOff;
    [Header("Images for bonus containers")]
    [SerializeField]
    BonusImages[] BonusImagesDictionary;

    public void BlockBonusPanelByGiftType(GiftType gift ,bool state)
    {
        // Only quick slots are searched. TypeGift comes from SetPanel, and every slot with that
        // gift is changed.
        for (int i = 0; i < QuickBonusesContainers.Length; i++)
        {
            if (QuickBonusesContainers[i].TypeGift == gift)
            {
                QuickBonusesContainers[i].SetBlock(state);
            }
        }
    }

	public void OnClickPlusButton(int id, bool state)
    {
        // Only a call with state false opens the panel.
        if(state)
        {
            return;
        }
        Active(true);
    }

    public void OnClickCancelButton()
    {
        Active(false);
    }

    public void CheckBonuses(Dictionary<int, BonusContainer> bonuses)
    {
        if (bonuses == null || bonuses.Count == 0)
        {
            return;
        }

        int quickBonusPanelsNum = QuickBonusesContainers.Length;
        int timeBonusPanelsNum = TimeBonusesContainers.Length;
        int QuickCounter = 0;
        int TimeCounter = 0;

        foreach (BonusContainer bon in bonuses.Values)
        {
            switch (bon.bonusType)
            {
                case BonusType.InMoment:
                    {
                        
                        if (QuickCounter < quickBonusPanelsNum)
                        {
                            // Slots whose cooldown is running are left unchanged; the rest follow
                            // ad availability.
                            if (!bon.CheckAvailable())
                            {
                                
                                QuickBonusesContainers[QuickCounter].CheckIfAdNoLoaded();
                            }
                            // The counter advances even when the slot is not touched, which keeps
                            // indices aligned with SetAllBonuses.
                            QuickCounter++;
                        }     
                        break;
                    }
                case BonusType.ByTime:
                    {                     

                        if (TimeCounter < timeBonusPanelsNum)
                        {
                            if (!bon.CheckAvailable())
                            {
                                
                                TimeBonusesContainers[TimeCounter].CheckIfAdNoLoaded();
                            }
                            TimeCounter++;
                        }     
                        break;
                    }
                default:
                    break;
            }
        }
    }

    public void SetAllBonuses(Dictionary<int, BonusContainer> bonuses)
    {
        int quickBonusPanelsNum = QuickBonusesContainers.Length;
        int timeBonusPanelsNum = TimeBonusesContainers.Length;
        int QuickCounter = 0;
        int TimeCounter = 0;

        if (bonuses.Count > 0)
        {
            foreach (BonusContainer bon in bonuses.Values)
            {
                switch (bon.bonusType)
                {
                    case BonusType.InMoment:
                        {
                            if (QuickCounter < quickBonusPanelsNum)
                            {
                                QuickBonusesContainers[QuickCounter].Active(true);
                                // The bound callback is the container's ActivateBonus, so a
                                // rewarded click applies the reward and starts the cooldown.
                                QuickBonusesContainers[QuickCounter].SetPanel(bon.Type, bon.Name, bon.Numbers, bon.WatchCount,
                                    m_ButtonOn, m_ButtonOff, bon.mainTime, bon.ActivateBonus);
                                // Links the container's cooldown ticks to the slider and its
                                // expiry to SetStartCondition.
                                bon.GetBothTimeEvent += QuickBonusesContainers[QuickCounter].SetTimeSlider;
                                bon.TimeIsOutEvent += QuickBonusesContainers[QuickCounter].SetStartCondition;
                                QuickCounter++;
                            }
                            break;
                        }
                    case BonusType.ByTime:
                        {
                            if (TimeCounter < timeBonusPanelsNum)
                            {
                                TimeBonusesContainers[TimeCounter].Active(true);
                                // Time slots always get a number of 0, which leaves their number
                                // label empty.
                                TimeBonusesContainers[TimeCounter].SetPanel(bon.Type, bon.Name, 0, bon.WatchCount,
                                    m_ButtonOn, m_ButtonOff, bon.mainTime, bon.ActivateBonus);
                                bon.GetBothTimeEvent += TimeBonusesContainers[TimeCounter].SetTimeSlider;
                                bon.TimeIsOutEvent += TimeBonusesContainers[TimeCounter].SetStartCondition;
                                TimeCounter++;
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        // Slots left over once all bonuses are placed are hidden.
        if (QuickCounter < quickBonusPanelsNum)
        {
            for (int i = QuickCounter; i < quickBonusPanelsNum; i++)
            {
                QuickBonusesContainers[i].Active(false);
            }
        }
        if (TimeCounter < timeBonusPanelsNum)
        {
            for (int i = TimeCounter; i < timeBonusPanelsNum; i++)
            {
                TimeBonusesContainers[i].Active(false);
            }
        }
    }

    Sprite GetBonusImageByType(GiftType gt)
    {
        for (int i = 0; i < BonusImagesDictionary.Length; i++)
        {
            if (BonusImagesDictionary[i].Type == gt)
                return BonusImagesDictionary[i].GiftSprite;
        }
        // Returns null when no entry matches.
        return null;
    }
}
