using System;
using UnityEngine;

/// <summary>
/// The wanted level. Crimes add rating (EventIncreasePoliceRating) while IsTakeRating is set; the
/// stars follow the rating thresholds of RatingForStar, kept between MinStar and MaxStar. Stars set
/// directly are kept under MaxStar only, as a caller may set them before it lowers MinStar. The
/// pursuit bonus lowers them to MinStar.
/// </summary>
public class ControllerMiscPolice : MonoBehaviour
{
    public static ControllerMiscPolice I;

    public const int StarsCount = 5;

    private static readonly int[] thresholds =
    {
        (int)RatingForStar.FirstStar,
        (int)RatingForStar.SecondStar,
        (int)RatingForStar.ThirdStar,
        (int)RatingForStar.FourthStar,
        (int)RatingForStar.FithStar
    };

    public event EventHandler<PoliceMiscEventArgs> Change;

    public bool IsTakeRating = true;

    [SerializeField] private int minStar = 0;
    [SerializeField] private int maxStar = StarsCount;

    private int stars;
    private int rating;

    void Awake()
    {
        I = this;
        BonusesController.UseCopBonus += OnUseCopBonus;
    }

    void OnDestroy()
    {
        BonusesController.UseCopBonus -= OnUseCopBonus;
    }

    private void OnUseCopBonus(object sender, BonusPickup.BonusPickArgs args)
    {
        args.Callback = stars > minStar;
        Stars = minStar;
    }

    public int Stars
    {
        get { return stars; }
        set
        {
            int newStars = Mathf.Clamp(value, 0, maxStar);
            rating = newStars == 0 ? 0 : thresholds[newStars - 1];
            SetStars(newStars);
        }
    }

    public int MinStar
    {
        get { return minStar; }
        set
        {
            minStar = Mathf.Clamp(value, 0, StarsCount);
            if (stars < minStar)
                Stars = minStar;
        }
    }

    public int MaxStar
    {
        get { return maxStar; }
        set
        {
            maxStar = Mathf.Clamp(value, 0, StarsCount);
            if (stars > maxStar)
                Stars = maxStar;
        }
    }

    public int Rating
    {
        get { return rating; }
    }

    public void AddRating(EventIncreasePoliceRating crime)
    {
        if (!IsTakeRating)
            return;

        rating += (int)crime;
        int newStars = 0;
        while (newStars < StarsCount && rating >= thresholds[newStars])
        {
            newStars++;
        }
        SetStars(Mathf.Clamp(newStars > stars ? newStars : stars, minStar, maxStar));
    }

    private void SetStars(int newStars)
    {
        bool changed = newStars != stars;
        stars = newStars;
        if (Change != null)
            Change(this, new PoliceMiscEventArgs(changed, stars, rating));
    }
}
