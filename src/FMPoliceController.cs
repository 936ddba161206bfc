/*
 * Keeps a wanted-level squad of foot cops around the player. A periodic Update drops tracked cops
 * that were destroyed, deactivated or left beyond despawnDistance. It then spawns at most one new
 * cop per check until the tracked count reaches Stars times copsPerStar. The police Change event,
 * subscribed in Start, sends fighting cops back to city walking when the level drops to zero
 * stars. The static stopSpawn flag and AllDespawn let other code pause spawning or clear the squad
 * through the single live instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cops on foot: while the player is wanted, cops are spawned around the player (copsPerStar for
/// each star) and hunt the player; when the stars are gone every cop in the fight, these and the
/// patrols that joined it, goes back to walking. Cops far behind or dead are removed.
/// </summary>
public class FMPoliceController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points here, so the static calls act
    /// on the live controller or do nothing.
    /// </summary>
    private static FMPoliceController instance;
    /// <summary>
    /// Static, so the pause outlives this component and holds for whichever instance runs next.
    /// </summary>
    private static bool stopSpawn;

    [SerializeField] private int copsPerStar = 2;
    [SerializeField] private float spawnDistance = 35f;
    [SerializeField] private float despawnDistance = 90f;
    [SerializeField] private float checkPeriod = 2f;

    /// <summary>
    /// Holds only cops spawned here; patrols that joined the fight are found by tag at zero stars
    /// instead.
    /// </summary>
    private readonly List<NPC_HumanAI_Controller> cops = new List<NPC_HumanAI_Controller>();
    private float timer;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ControllerMiscPolice.I.Change += OnChangePolice;
    }

    void OnDestroy()
    {
        if (ControllerMiscPolice.I != null)
            ControllerMiscPolice.I.Change -= OnChangePolice;
        if (instance == this)
            instance = null;
    }

    public static void SpawnStopAll(bool stop)
    {
        stopSpawn = stop;
    }

    public static void AllDespawn()
    {
        if (instance == null)
            return;

        for (int i = 0; i < instance.cops.Count; i++)
        {
            if (instance.cops[i] != null)
                Destroy(instance.cops[i].gameObject);
        }
        instance.cops.Clear();
    }

    private void OnChangePolice(object sender, PoliceMiscEventArgs args)
    {
        // Acts only on a level change that leaves zero stars; a change to any nonzero level leaves
        // the cops hunting.
        if (!args.ChangeLevel || args.Stars > 0)
            return;

        foreach (GameObject man in GameObject.FindGameObjectsWithTag("AI"))
        {
            NPC_HumanAI_Townspeople townspeople = man.GetComponent<NPC_HumanAI_Townspeople>();
            NPC_HumanAI_Controller cop = man.GetComponent<NPC_HumanAI_Controller>();
            // A cop qualifies if it is fighting now or was spawned here, so a spawned cop that
            // already left the fight is still sent walking.
            if (townspeople == null || !townspeople.IsCop || (cop.currState != AI_NPC_States.FightingState && !cops.Contains(cop)))
                continue;

            cop.relevantState = AI_NPC_States.FreedomState;
            cop.relevantTaskName = (int)AI_NPC_FreedomScenario.ScenarioWalkOnCity;
            cop.relevantForce = false;
            // The relevant state is set first, so the exit order leads the cop out of
            // FightingState into city walking, not forced.
            cop.NPC_OrderExitTaskManager(AI_NPC_States.FightingState, 0, AI_NPC_ExitOrderTypo.ExitToRelevant);
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < checkPeriod)
            return;
        // Reset to zero, so any overshoot past checkPeriod is dropped and checks run at least
        // checkPeriod apart.
        timer = 0;

        Transform player = Player.CurrentObjectPlayerControl;
        if (player == null)
            return;

        // Walks backwards so RemoveAt does not skip the next cop.
        for (int i = cops.Count - 1; i >= 0; i--)
        {
            NPC_HumanAI_Controller cop = cops[i];
            if (cop == null)
            {
                cops.RemoveAt(i);
            }
            else if (!cop.gameObject.activeSelf || Vector3.Distance(player.position, cop.transform.position) > despawnDistance)
            {
                cops.RemoveAt(i);
                Destroy(cop.gameObject);
            }
        }

        // For example, 3 stars with copsPerStar 2 needs 6 cops; one is added per check, so about
        // six checks (roughly 12 s at checkPeriod 2) fill the squad.
        int need = ControllerMiscPolice.I.Stars * copsPerStar;
        if (stopSpawn || cops.Count >= need)
            return;

        GameObject prefab = PrefabsData.Get("Cop");
        if (prefab != null)
            Spawn(prefab, player.position);
    }

    private void Spawn(GameObject prefab, Vector3 center)
    {
        // A random heading in the horizontal plane places the cop on a circle spawnDistance from
        // the player, turned toward the player.
        Vector3 dir = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward;
        Vector3 pos = center + dir * spawnDistance;
        GameObject go = Instantiate(prefab, pos, Quaternion.LookRotation(center - pos));

        NPC_HumanAI_Townspeople townspeople = go.GetComponent<NPC_HumanAI_Townspeople>();
        if (townspeople != null)
            townspeople.IsCop = true;

        NPC_HumanAI_Controller cop = go.GetComponent<NPC_HumanAI_Controller>();
        if (cop == null)
            return;

        // Fear is set to never, and the forced fight scenario is made relevant before GoRelevant
        // applies it.
        cop.fearPoints = AI_NPC_FearPoints.Fear_Never;
        cop.relevantState = AI_NPC_States.FightingState;
        cop.relevantTaskName = (int)AI_NPC_FightScenario.ScenarioFight;
        cop.relevantForce = true;
        cop.GoRelevant();
        cops.Add(cop);
    }
}
