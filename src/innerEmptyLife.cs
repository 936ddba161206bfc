using System;

/// <summary>
/// The life used when an object has no Life component: points without change events.
/// </summary>
public class innerEmptyLife : ILife
{
    public event EventHandler<LifeArgs> Change
    {
        add { }
        remove { }
    }

    public bool Lived
    {
        get { return HealthPoints.Value > 0; }
    }

    public ValueInfo HealthPoints { get; set; }

    public ValueInfo ArmorPoints { get; set; }
}
