/*
 * Drives the loading bar for an AsyncOperation. StartLoading resets state, stores the operation
 * and picks a hint text from the promo image index. Update then works only while active is 1: it
 * copies progress into the slider and into a percent label with animated dots, and it refreshes
 * the hint on a timer. Disabling the object resets everything, and Init adapts the layout once for
 * screens classified as 4:3.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class UIPanelLoading : MonoBehaviour
{
    [System.Serializable]
    public struct ImageArray
    {
        public string name;
        public Sprite[] BackImage;
    }
    /// <summary>
    /// This builder is reused each frame to produce "NN%" plus dots without allocating a new
    /// builder. Progress never exceeds 99%, so the longest text is "99%..." at six characters.
    /// </summary>
    private StringBuilder percentText = new StringBuilder(Capacity);
    private const int Capacity = 7;
    private const int CountDots = 3;
    public Text LoadPercent;
    public Text LoadText;
    public Slider LoadSlider;

    public float DotsTimer = 0.5f;
    public float TextsTimer = 5f;
    public float ImagesTimer = 7f;
    public bool IsDots = true;
    public bool IsTexts = true;
    private AsyncOperation Async;

    private float percentTimer;
    private float textsTimer;
    private int dotsCounter;
    private float prevProgress;
    private int img;
    private float imgTimer;
    /// <summary>
    /// Holds 1 while a load is displayed and -1 otherwise; Update returns early unless it is 1.
    /// </summary>
    private int active = -1;
    public SwitchPromoImage SwitcherPromo;
    PlatformAR pl = PlatformAR.AR0;

    private void OnDisable()
    {
        ResetData();
    }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (pl == PlatformAR.AR0)
        {
            // This uses the same 1.55 threshold as SwitchPromoImage. A 4:3 screen gets a 20-point
            // hint font, a hint moved to y 63 and a 600x40 slider.
            if ((float)Screen.width / Screen.height > 1.55f)
            {
                pl = PlatformAR.AR16_9;
            }
            else
            {
                pl = PlatformAR.AR4_3;

                LoadText.fontSize = 20;
                LoadText.rectTransform.anchoredPosition = new Vector2(LoadText.rectTransform.anchoredPosition.x, 63);

                LoadSlider.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 40);
            }
        }
    }

    /// <summary>
    /// Toggles only the components' enabled flags; the GameObjects stay active.
    /// </summary>
    public void Active(bool state)
    {
        LoadPercent.enabled = state;
        LoadText.enabled = state;
        LoadSlider.enabled = state;
    }
    /// <summary>
    /// Задаёт данные по умолчанию
    /// </summary>
    private void ResetData()
    {
        // StartLoading also calls this, so a second load restarts the timers, dots and slider from
        // zero.
        Async = null;
        percentText.Remove(0, percentText.Length);
        percentTimer = DotsTimer;
        textsTimer = TextsTimer;
        imgTimer = ImagesTimer;
        prevProgress = 0;
        dotsCounter = 0;
        LoadPercent.enabled = false;
        LoadPercent.text = string.Empty;
        LoadText.enabled = false;
        LoadText.text = string.Empty;
        LoadSlider.value = prevProgress;
        active = -1;
    }
    /// <summary>
    /// Старт оборажения полосы загрузки
    /// </summary>
    /// <param name="asyOp">AsyncOperation</param>
    public void StartLoading(AsyncOperation asyOp, bool isDots = true, bool isTexts = true)
    {
        // A null operation is ignored, which leaves any current load display running.
        if (asyOp == null)
            return;
        ResetData();
        Async = asyOp;
        IsDots = isDots;
        IsTexts = isTexts;
        LoadPercent.enabled = true;
        LoadPercent.text = "0%";
        LoadText.enabled = true;
        if (SwitcherPromo != null)
        {
            // The promo index selects the hint text; -1 or an index without text gives an empty
            // hint.
            img = SwitcherPromo.GetIndex();
        }
        else
        {
            img = -1;
        }
        if (IsTexts)
            LoadText.text = GetNewTextForLoadBar(img);
        active = 1;
    }

    private void Update()
    {
        if (active != 1) return;
        if (Async == null)
        {
            active = -1;
            return;
        }

        // Unscaled time keeps the dot and hint timers running when Time.timeScale is 0.
        float time = Time.unscaledDeltaTime;

        float progress = Async.progress;
        if (prevProgress < progress)
        {
            // Progress only moves forward, and anything above 0.899 snaps to 0.99, so the bar
            // never reads 100%. For example, 0.45 shows "45%" and 0.9 shows "99%".
            prevProgress = progress > 0.899f ? 0.99f : progress;
        }

        LoadSlider.value = prevProgress;
        percentText.Remove(0, percentText.Length).Append((int)(prevProgress * 100)).Append('%');

        // dotsCounter cycles 0, 1, 2, 3, 0 each DotsTimer seconds. When IsDots is false the timer
        // still resets, but the count holds and no dots are appended.
        if (percentTimer <= 0)
        {
            percentTimer = DotsTimer;
            if (IsDots)
                dotsCounter = (dotsCounter + 1) % (CountDots + 1);
        }
        else
        {
            percentTimer -= time;
        }
        for (int numDots = 0; IsDots && numDots < dotsCounter; numDots++)
        {
            percentText.Append(".");
        }
        LoadPercent.text = percentText.ToString(0, percentText.Length);

        if (IsTexts)
        {
            // Every TextsTimer seconds the hint is fetched again for the same img, so the text
            // shown is unchanged.
            if (textsTimer <= 0)
            {
                textsTimer = TextsTimer;

                LoadText.text = GetNewTextForLoadBar(img);
            }
            else
            {
                textsTimer -= time;
            }
        }
    }
    /// <summary>
    /// Maps the promo index to a hint, in Russian when StaticData.RUL is set and in English
    /// otherwise. Indices 2 and 3 share one text, and any index outside 1 to 6 gives an empty
    /// string.
    /// </summary>
    private string GetNewTextForLoadBar(int index)
    {
        if (StaticData.RUL)
        {
            switch (index)
            {
                case 1:
                    return "В магазине оружия теперь доступны уникальные модификации!";

                case 2:
                case 3:
                    return "Выбирай скины для персонажа на любой вкус в магазине одежды!";

                case 4:
                    return "В автомагазине теперь можно приобрести мотоциклы!";

                case 5:
                    return "Изучай город и находи кристаллы!";

                case 6:
                    return "Участвуй в нелегальных гонках!";

                default:
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 1:
                    return "In the weapons store, now unique modifications are available!";

                case 2:
                case 3:
                    return "Choose skins for the character for every taste in the clothing store!";

                case 4:
                    return "In the autoshop you can now buy motorcycles!";

                case 5:
                    return "Explore the city and find crystals!";

                case 6:
                    return "Participate in illegal races!";

                default:
                    break;
            }
        }
        return string.Empty;
    }
    private string GetTextForLoadBar()
    {
        string str = string.Empty;
        if (StaticData.RUL)
        {
            int r = Random.Range(0, 11);
            if (r == 0)
                str = "Загрузка геометрии...";
            if (r == 1)
                str = "Чешем за ухом...";
            if (r == 2)
                str = "Загрузка текстур счастья...";
            if (r == 3)
                str = "Выборы президента России.";
            if (r == 5)
                str = "Тяжело...фух...но я справлюсь!";
            if (r == 6)
                str = "Ой, всё...";
            if (r == 7)
                str = "Делаем ставки, господа...";
            if (r == 8)
                str = "Полегче, полегче, не так быстро...";
            if (r == 9)
                str = "Стоп, стоп...Упс, не то загружал...";
            if (r == 10)
                str = "Много терпения говоришь? Ха!";
        }
        else
        {
            int r = Random.Range(0, 11);
            if (r == 0)
                str = "Loading geometry...";
            if (r == 1)
                str = "Loading textures...";
            if (r == 2)
                str = "Lollipop, lollipop...";
            if (r == 3)
                str = "Loading CIA databases...";
            if (r == 5)
                str = "The sity was here yesterday...";
            if (r == 6)
                str = "Setting up police ambushes...";
            if (r == 7)
                str = "All bets are off...";
            if (r == 8)
                str = "Establishing lawlesness...";
            if (r == 9)
                str = "Oops,that was the wrong texture...";
            if (r == 10)
                str = "Patience is the highest virtue...";
        }

        return str;
    }
}
