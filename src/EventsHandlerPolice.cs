/*
 * Raises the player's police rating. Through the static Healther.GlobalDeath it counts kills: a
 * CopKill when the victim has a cop townsperson among its parents, otherwise a SimpleKill. Shots
 * fired by the player, reported by ShootsController, count as SimpleFire. Active adds or removes
 * both subscriptions together.
 */
using UnityEngine;

/// <summary>
/// Turns the player's crimes into police rating: a kill (a cop's costs more) and shots fired.
/// Active(false) stops counting them.
/// </summary>
public class EventsHandlerPolice : MonoBehaviour
{
    public static EventsHandlerPolice I;

    [SerializeField] private bool activeOnStart = true;

    private bool active;

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        Active(activeOnStart);
    }

    void OnDestroy()
    {
        Active(false);
    }

    public void Active(bool state)
    {
        // Repeated calls with the same state do nothing, so handlers are never subscribed twice.
        if (active == state)
            return;

        active = state;
        if (state)
        {
            Healther.GlobalDeath += OnGlobalDeath;
            ShootsController.Instance.Shoots += OnShoots;
        }
        else
        {
            Healther.GlobalDeath -= OnGlobalDeath;
            if (ShootsController.Instance != null)
                ShootsController.Instance.Shoots -= OnShoots;
        }
    }

    private static bool IsPlayer(GameObject go)
    {
        // The player is identified by the "Player" tag on the object itself, not on its parents.
        return go != null && go.tag == "Player";
    }

    private static bool IsCop(GameObject go)
    {
        // Searches the object and its parents, so a hit on a child collider still finds the NPC.
        NPC_HumanAI_Townspeople npc = go.GetComponentInParent<NPC_HumanAI_Townspeople>();
        return npc != null && npc.IsCop;
    }

    private void OnGlobalDeath(object sender, DamageArgs args)
    {
        MonoBehaviour victim = sender as MonoBehaviour;
        // The owner's object counts as the killer when present; otherwise the damage subject does.
        GameObject killer = args.Owner != null ? args.Owner.GameObj : args.Subject;
        // Only kills made by the player count, and the player's own death does not.
        if (victim == null || !IsPlayer(killer) || IsPlayer(victim.gameObject))
            return;

        ControllerMiscPolice.I.AddRating(IsCop(victim.gameObject) ? EventIncreasePoliceRating.CopKill : EventIncreasePoliceRating.SimpleKill);
    }

    private void OnShoots(GameObject shooter)
    {
        if (IsPlayer(shooter))
            ControllerMiscPolice.I.AddRating(EventIncreasePoliceRating.SimpleFire);
    }
}
