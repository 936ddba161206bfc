using System;

/// <summary>
/// A change of the wanted rating; ChangeLevel is true when the number of stars changed.
/// </summary>
public class PoliceMiscEventArgs : EventArgs
{
    public bool ChangeLevel;
    public int Stars;
    public int Rating;

    public PoliceMiscEventArgs(bool changeLevel, int stars, int rating)
    {
        ChangeLevel = changeLevel;
        Stars = stars;
        Rating = rating;
    }
}
