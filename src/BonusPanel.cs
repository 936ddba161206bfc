/*
 * Drives one bonus button in the bonus UI. SetPanel fills its texts and sprites and wires the
 * button so that a click plays a rewarded video, or an interstitial if that fails. After the
 * required number of finished ads, the stored callback runs and the button is switched off.
 * SetTimeSlider then receives cooldown ticks for the slider and countdown text, and
 * SetStartCondition restores the button when the cooldown ends. Every serialized reference is
 * null-checked before use.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusPanel : MonoBehaviour
{
    [SerializeField] GameObject MainContainer;
    [SerializeField] Button TakeBonusButton;
    [SerializeField] Image TakeBonusButtonImage;
    [SerializeField] Text NameText;
    [SerializeField] Text NumberText;
    [SerializeField] Text WatchCountText;
    [SerializeField] Image BonusImage;
    [SerializeField] Slider TimeSlider;
    [SerializeField] Text TimeText;
    [SerializeField] Image FillImage;
    [SerializeField] GameObject BlockPanel;
    [SerializeField] GameObject NoBlockPanel;

	[System.NonSerialized] public GiftType TypeGift;
    /// <summary>
    /// Chain run once enough ads finish: the callback given to SetPanel, then DeactivateButton.
    /// </summary>
    System.Action _callback;

    [SerializeField] Color ActiveColor;
    [SerializeField] Color DeactiveColor;

    Sprite m_SpriteOff;
    Sprite m_SpriteOn;
    /// <summary>
    /// Ads needed per reward and the finished ads counted so far; the counter returns to 0 each
    /// time the reward fires.
    /// </summary>
    int m_WatchCount = 1;
    int m_WatchCounter = 0;

    [SerializeField] Color clrStart = Color.white;
    /// <summary>
    /// Half-transparent tint shown while the button is deactivated; clrStart is restored when it
    /// becomes active again.
    /// </summary>
    [SerializeField] Color clrWithAlpha = new Color(0.396f, 0.793f, 0.89f, 0.5f);

    public void Active(bool isActive)
    {
        // With no container assigned, the panel hides or shows its own game object.
        if(!MainContainer)
        {
            MainContainer = gameObject;
        }

        MainContainer.SetActive(isActive);
    }
    public void SetPanel(GiftType typeGift, string name, int number, int watch,
        Sprite imageSpriteOn,Sprite imageSpriteOff, int timeInSeconds, System.Action callback)
    {
        TypeGift = typeGift;
        if(NameText)
        {
            NameText.text = name;
        }

        if(NumberText)
        {
            // A number of 0 leaves the label empty rather than printing "0".
            NumberText.text = number != 0 ? number.ToString() : string.Empty;
        }

        if (BonusImage)
        {
            BonusImage.sprite = imageSpriteOff;
        }
        m_SpriteOff = imageSpriteOff;
        m_SpriteOn = imageSpriteOn;
        m_WatchCount = watch;
        if (TimeText)
        {     
            TimeText.text = name;
        }

        _callback = callback;
        // Appended after the caller's callback, so the reward runs before the button is disabled.
        _callback += DeactivateButton;
        if (TakeBonusButton)
        {
            // Clearing first keeps a repeated SetPanel from stacking listeners; with a null
            // callback the button gets no listener at all.
            TakeBonusButton.onClick.RemoveAllListeners();
            if (callback != null)
            {
                TakeBonusButton.onClick.AddListener(DeactiveButtonOnAD);
            }
        }

        if (TimeSlider)
        {
            TimeSlider.value = 1;
        }
    }

    public void SetBlock(bool state)
    {
        if(BlockPanel)
        {
            BlockPanel.SetActive(state);
        }

        if(NoBlockPanel)
        {
            NoBlockPanel.SetActive(!state);
        }
    }

    /// <summary>
    /// Subscribed to a container's TimeIsOutEvent: it resets to a full slider and the start tint,
    /// and enables the button with the "on" sprite.
    /// </summary>
    public  void SetStartCondition(BonusType type)
    {
        if(FillImage)
        {
            FillImage.color = clrStart;
        }

        if(TimeSlider)
        {
            TimeSlider.value = 1;
        }

        ActivateButton();

        switch (type)
        {
            case BonusType.ByTime:
                {                    
                    break;
                }
            case BonusType.InMoment:
                {
                   
                     break;
                }
        }
    }

    public void SetTimeSlider(int curTime,int intervalTime)
    {
        // Example: curTime 3 of 15 gives 0.2, and 1 of 15 gives about 0.067, which is raised to
        // the 0.12 floor below; an interval of 0 gives 0, which is also raised to 0.12.
        float value = intervalTime == 0 ? 0 : curTime / (float)intervalTime;

        if (TimeSlider)
        {
            TimeSlider.value = value >= 0.12f ? value : 0.12f;
        }
        SetTimeText(intervalTime - curTime);
    }

    void SetTimeText(int seconds)
    {
        string text = string.Empty;
        // Zero or negative remaining time clears the label; otherwise both parts are zero-padded,
        // e.g. 75 gives "01:15" and 15 - 3 = 12 gives "00:12".
        if (seconds > 0)
        {
            int min = seconds / 60;
            int sec = seconds % 60;
            text = (min > 9 ? min.ToString() : "0" + min) + ":" + (sec > 9 ? sec.ToString() : "0" + sec);
        }
        if (TimeText)
        {     
            TimeText.text = text;
        }
    }

    void AdCallBack(Advertising.AdCernel.AdStateResult result)
    {
        // Other ad results leave the counter unchanged. With m_WatchCount 2, the first finished ad
        // shows "1/2", and the second fires the callback and shows "0/2".
        if(result == Advertising.AdCernel.AdStateResult.Finish)
        {
            m_WatchCounter++;
            if (m_WatchCounter >= m_WatchCount)
            {
                if(_callback != null)
                {
                    _callback();
                }
                m_WatchCounter = 0;
            }
            if(WatchCountText)
            {
                WatchCountText.text = m_WatchCounter.ToString() + "/" + m_WatchCount.ToString();
            }
        }
    }


    void DeactiveButtonOnAD()
    {
        // Both ad kinds report back to AdCallBack.
        if (!Advertising.AdCernel.ShowRewardVideoWithCallback(AdCallBack))
        {
            Advertising.AdCernel.ShowInterstitialWithCallback(AdCallBack);
        }
    }

    /// <summary>
    /// The button is enabled only while an ad is loaded and ready to play.
    /// </summary>
    public void CheckIfAdNoLoaded()
    {
        if (Advertising.AdCernel.IsLoadedRewardedVideoOrInterstitial())
        {
            ActivateButton();
        }
        else
        {
            DeactivateButton();
        }
    }

    /// <summary>
    /// Disabling the Button component stops clicks; the "off" sprite goes to the dedicated image if
    /// one is assigned, otherwise to the button's own image.
    /// </summary>
    public void DeactivateButton()
    {
        if(TakeBonusButton)
        {
            TakeBonusButton.enabled = false;
        }
        if (TakeBonusButtonImage)
        {
            TakeBonusButtonImage.sprite = m_SpriteOff;
        }
        else if (TakeBonusButton)
        {
            TakeBonusButton.image.sprite = m_SpriteOff;
        }
        if (FillImage)
        {
            FillImage.color = clrWithAlpha;
        }

    }

    public void ActivateButton()
    {
        if (TakeBonusButton)
        {
            TakeBonusButton.enabled = true;
        }
        if (TakeBonusButtonImage)
        {
            TakeBonusButtonImage.sprite = m_SpriteOn;
        }
        else if (TakeBonusButton)
        {
            TakeBonusButton.image.sprite = m_SpriteOn;
        }

        if(FillImage)
        {
            FillImage.color = clrStart;
        }
    }

}
