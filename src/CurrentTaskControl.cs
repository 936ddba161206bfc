/*
 * Holds inspector-assigned UI references for a task panel and gift panel, plus mission sprites;
 * its only logic marks the mission as set the first time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentTaskControl : MonoBehaviour
{
    [Header("UI:")]
    public Text NameNPCText;
    public Text MissionText;
    public Text DescriptionText;
    public Image MissionIcon;
    public Slider MissionProgressSlider;
    public Text MissionProgressText;
    public Text MissionTimeText;
    [Header("Gifts panel:")]
    public Text MoneyGiftText;
    public Text AmmoGiftText;
    public Image WeaponGiftImage;
    [Header("Sprites:")]
    public Sprite[] MissionSprites;

    private bool isMissionSet;

    private void Awake()
    {
  
    }

    private void OnEnable()
    { 
        // This runs once, because the private flag is never cleared, so later re-enables skip the
        // branch.
        if (isMissionSet == false)
        {
            
            isMissionSet = true;
        }
    }
}
