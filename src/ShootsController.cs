using System;
using UnityEngine;

/// <summary>
/// Tells the townspeople about shots and deaths: the player's shots with a weapon in hand and
/// every death through Healther.GlobalDeath. Each event carries the object where it happened.
/// </summary>
public class ShootsController : MonoBehaviour
{
    public static ShootsController Instance;

    public event Action<GameObject> Shoots;
    public event Action<GameObject> Death;

    [SerializeField] private float hearDistance = 30f;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Healther.GlobalDeath += OnGlobalDeath;
        UserInterfaceCallback.ClickAttack += OnClickAttack;
    }

    void OnDisable()
    {
        Healther.GlobalDeath -= OnGlobalDeath;
        UserInterfaceCallback.ClickAttack -= OnClickAttack;
    }

    /// <summary>
    /// True when the event at source is within hearing distance of listener.
    /// </summary>
    public bool CheckDistance(Transform listener, Transform source)
    {
        return (listener.position - source.position).sqrMagnitude <= hearDistance * hearDistance;
    }

    private void OnGlobalDeath(object sender, DamageArgs args)
    {
        MonoBehaviour victim = sender as MonoBehaviour;
        if (victim != null && Death != null)
            Death(victim.gameObject);
    }

    private void OnClickAttack(int id, bool state)
    {
        if (!state || Player.Info == null || Player.Info.CombatControl == null)
            return;

        if (Player.Info.CombatControl.CurrentTypeWeapon != (int)WeaponsKinds.Fists && Shoots != null)
            Shoots(Player.Info.GO);
    }
}
