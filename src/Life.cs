/*
 * Holds health and armour as ValueInfo points; each setter refills one shared LifeArgs and raises
 * Change.
 */
using System;
using UnityEngine;

/// <summary>
/// Health and armour points on an object. Every change is reported through Change.
/// </summary>
public class Life : MonoBehaviour, ILife
{
    [SerializeField] private ValueInfo health = new ValueInfo(100, 100);
    [SerializeField] private ValueInfo armor;

    /// <summary>
    /// One instance is reused for every event, so a handler that keeps it sees it overwritten by
    /// the next change.
    /// </summary>
    private readonly LifeArgs args = new LifeArgs();

    public event EventHandler<LifeArgs> Change;

    public bool Lived
    {
        // Zero health counts as dead.
        get { return health.Value > 0; }
    }

    public ValueInfo HealthPoints
    {
        get { return health; }
        set
        {
            health = value;
            // Reset clears the last event's data, so this event carries only the health part.
            args.Reset();
            args.SetHealth(ref health);
            OnChange();
        }
    }

    public ValueInfo ArmorPoints
    {
        get { return armor; }
        set
        {
            armor = value;
            args.Reset();
            args.SetArmor(ref armor);
            OnChange();
        }
    }

    private void OnChange()
    {
        if (Change != null)
        {
            Change(this, args);
        }
    }
}
