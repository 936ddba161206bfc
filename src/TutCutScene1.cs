/*
 * Runs a tutorial cutscene as a set of public steps, each of which stages characters, props,
 * camera and dialog for one beat. CameraFallEnd swings the door open and starts the siren and
 * cracks. Part1 activates player, zed and unit half a second apart, stages them and the cop, and
 * kills unit and cop. Part2 moves player and zed again. EndPart2 swaps in OldPlayer and OldZed and
 * hands control to TutorialHandler. The isFire, waitZedForRun and waitPlayerForRun flags are only
 * set here and read through query methods. Begin fires one frame after Start, and End fires at the
 * close of EndPart2.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;

public class TutCutscene1 : MonoBehaviour
{
    #region Vars

    /// <summary>
    /// Groups an actor's character, its bot AI object and its staging transforms. The Pos indices
    /// used differ by actor: player uses 1 and 2, zed uses 0 and 1, unit and cop use 0.
    /// </summary>
    [Serializable]
    public class Node
    {
        public CharacterInfo Char;
        public PrilaVan.IBotMission AI;
        public Transform[] Pos;
    }

    [SerializeField] GameObject M16;
    [SerializeField]
    private Transform door;
    [SerializeField]
    private Transform[] doorPositions;
    [SerializeField]
    private Rigidbody RigCamera;
    [SerializeField]
    private Transform UnitLook;

    public GameObject Boom;
    public AudioSource BoomAS;
    public Node zed;
    public Node player;
    public Node unit;
    public Node cop;
    public AudioSource Sirena;
    public GameObject Cracks;
    public SpriteRenderer SpriteForNotSupport;
    public TV_NOISE TvNoise;
    /// <summary>
    /// Lerp factor per second in RotDoor. At 5 and 60 fps, each frame covers about 5/60 ≈ 8% of the
    /// remaining angle, so the door slows as it closes in. The value must be above zero, or the
    /// angle never shrinks and RotDoor never ends.
    /// </summary>
    public float SpeedDoor = 5;


    #endregion
    #region Event

    public static event Action Begin;
    public static event Action End;

    #endregion

    void Awake()
    {
        TvNoise.NotSupport += NotSupportTvNoise;
        // Registered here and unregistered in OnDestroy, so the pair stays balanced over the
        // component's lifetime.
        AudioController.RegisterSource(BoomAS, false);
    }

    void OnDestroy()
    {
        TvNoise.NotSupport -= NotSupportTvNoise;
        AudioController.UnRegisterSource(BoomAS);
    }

    void NotSupportTvNoise()
    {
        // The handler removes itself so the fallback applies once. The later removal in OnDestroy
        // then has no effect.
        TvNoise.NotSupport -= NotSupportTvNoise;
        SpriteForNotSupport.enabled = true;
        TvNoise.enabled = false;
    }


    IEnumerator BeginCutScene()
    {
        // Waits one frame, so the Start methods of objects already in the scene have run before
        // Begin fires.
        yield return null;
        if (Begin != null) Begin();
    }

    /// <summary>
    /// Параметры
    /// </summary>

    public AnimationClip Clip;
    public RuntimeAnimatorController Anim;
    public RuntimeAnimatorController MoneyAnim;

    public GameObject[] Sumki;
    public GameObject[] Sumki2;
    public GameObject FullDeactive;
    public GameObject OldPlayer;
    public GameObject OldZed;

    private bool isFire;
    private bool waitZedForRun;
    private bool waitPlayerForRun;

    public GameObject Blocker;
    public GameObject CheckPoints;



    public Transform lookAtTarget;
    public GameObject Rec;
    public GameObject[] GameObjectForActiveBetweenParts;


    void Start()
    {
        StartCoroutine(BeginCutScene());

        // Puts the door and props in their opening state: Sumki shown, Sumki2 and M16 hidden. Both
        // arrays need at least two entries.
        door.rotation = doorPositions[0].rotation;
        Sumki2[0].SetActive(false);
        Sumki2[1].SetActive(false);
        Sumki[0].SetActive(true);
        Sumki[1].SetActive(true);
        M16.SetActive(false);
        OldPlayer.SetActive(false);

    }

    public void Explosion()
    {
        Boom.SetActive(true);
    }

    public void AfterExplosion()
    {
        TvNoise.enabled = true;
    }

    IEnumerator RotDoor()
    {
        door.rotation = doorPositions[1].rotation;
        // Loops until the door is within 0.1 degrees, then snaps exactly onto doorPositions[2].
        while (Quaternion.Angle(door.rotation, doorPositions[2].rotation) > 0.1f)
        {
            // Yields before each step, so the first Lerp happens one frame after the jump to
            // doorPositions[1].
            yield return null;
            door.rotation = Quaternion.Lerp(door.rotation, doorPositions[2].rotation, SpeedDoor*Time.deltaTime);
        }

        door.rotation = doorPositions[2].rotation;
    }

    public void CameraFallEnd()
    {
        PlayDialog(0);
        StartCoroutine(RotDoor());
        TvNoise.enabled = false;
        SpriteForNotSupport.enabled = false;
        AudioController.RegisterSource(Sirena, false);
        Sirena.enabled = true;
        Cracks.SetActive(true);
    }

    #region Part1

    public void RunRobs()
    {
        StartCoroutine(WaitRunners());
    }

    /// <summary>
    /// Each actor is activated together with its AI object, 0.5 seconds apart, in the order player,
    /// zed, unit.
    /// </summary>
    IEnumerator WaitRunners()
    {
        player.Char.gameObject.SetActive(true);
        player.AI.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        zed.Char.gameObject.SetActive(true);
        zed.AI.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        unit.Char.gameObject.SetActive(true);
        unit.AI.gameObject.SetActive(true);
    }


    void UnitLooking(Node u, Transform targ)
    {
        // Keeps only the yaw of the look direction, so the character turns horizontally without
        // tilting toward a higher or lower target. CombatControl is also given the target.
        var q = Quaternion.LookRotation(targ.position - u.Char.TF.position);
        u.Char.TF.rotation = Quaternion.Euler(new Vector3(0, q.eulerAngles.y, 0));
        u.Char.CombatControl.Target = targ;
    }

    public void ChangeCamera()
    {
        // Swaps Sumki for Sumki2 and shows M16. StartPart2 and EndPart2 swap these back.
        Sumki[0].SetActive(false);
        Sumki[1].SetActive(false);
        Sumki2[0].SetActive(true);
        Sumki2[1].SetActive(true);
        M16.SetActive(true);

        player.Char.TF.position = player.Pos[1].position;
        player.Char.TF.rotation = player.Pos[1].rotation;
        // The player is held in place with rotation turned off and MoneyAnim set. EndPart1 puts
        // Anim back.
        player.Char.MoveControl.Input.DisableRotation = true;
        player.Char.AI.Stop();

        unit.Char.TF.position = unit.Pos[0].position;
        unit.Char.TF.rotation = unit.Pos[0].rotation;
        unit.Char.AI.Stop();

        zed.Char.TF.position = zed.Pos[0].position;
        zed.Char.TF.rotation = zed.Pos[0].rotation;
        zed.Char.AI.Stop();

        player.Char.Anim.runtimeAnimatorController = MoneyAnim;
    }

    public void RunCop()
    {
        cop.Char.gameObject.SetActive(true);
        cop.AI.gameObject.SetActive(true);
    }

    public void FireCop()
    {
        cop.Char.TF.position = cop.Pos[0].position;
        cop.Char.AI.Stop();
        cop.Char.TF.rotation = cop.Pos[0].rotation;
        UnitLooking(unit, cop.Char.transform);
    }

    public void DieUnit()
    {
        unit.Char.LifeControl.Immortal = false;
        // Immortality is cleared first, so the 10000 damage applies. The cop is then aimed at zed,
        // and isFire, which WaitFireZed reports, is set.
        unit.Char.LifeControl.SetDamage(10000f, true, null, null);
        UnitLooking(cop, zed.Char.transform);
        isFire = true;
    }

    public void DieCop()
    {
        cop.Char.LifeControl.Immortal = false;
        cop.Char.LifeControl.SetDamage(10000f, true, null, null);
        PlayDialog(2);
    }

    public void EndPart1()
    {
        // The controller is swapped while the character is inactive, and reactivation restarts the
        // Animator on Anim before the camera follows the player.
        player.Char.GO.SetActive(false);
        player.Char.Anim.runtimeAnimatorController = Anim;
        player.Char.GO.SetActive(true);
        FreeLookCam.I.SetTarget(player.Char.TF);
    }
    #endregion

    #region Part2

    public bool WaitFireZed()
    {
        return isFire;
    }

    public void StartPart2()
    {
        // The camera target is cleared before the actors are moved to their Part2 positions.
        FreeLookCam.I.SetTarget(null);
        Sumki[0].SetActive(true);
        Sumki[1].SetActive(true);
        Sumki2[0].SetActive(false);
        Sumki2[1].SetActive(false);

        player.Char.TF.position = player.Pos[2].position;
        player.Char.TF.rotation = player.Pos[2].rotation;

        zed.Char.TF.position = zed.Pos[1].position;
        zed.Char.TF.rotation = zed.Pos[1].rotation;

        DialogViewer.I.OnDialogWasShown += NextDialog;
        PlayDialog(2);
    }

    void NextDialog()
    {
    }

    void NextDialog2()
    {
        DialogViewer.I.OnDialogWasShown -= NextDialog2;
    }

    public bool WaitZedForRun()
    {
        return waitZedForRun;
    }

    public bool WaitPlayerForRun()
    {
        return waitPlayerForRun;
    }

    public void RunZed()
    {
        // Only sets the flag that WaitZedForRun reads; nothing here resets it.
        waitZedForRun = true;
    }

    public void RunPlayer()
    {
        waitPlayerForRun = true;
    }

    public void EndPart2()
    {
        PlayDialog(3);

        // Hides the cutscene set and puts OldPlayer and OldZed at the cutscene actors' current
        // poses. It then restores the props and switches on the tutorial objects.
        FullDeactive.SetActive(false);
        OldPlayer.SetActive(true);
        OldPlayer.transform.position = player.Char.TF.position;
        OldPlayer.transform.rotation = player.Char.TF.rotation;

        OldZed.SetActive(true);
        OldZed.transform.position = zed.Char.TF.position;
        OldZed.transform.rotation = zed.Char.TF.rotation;
        OldZed.GetComponent<ZedTutorialAI>().enabled = true;

        Sumki[0].SetActive(true);
        Sumki[1].SetActive(true);
        Sumki2[0].SetActive(false);
        Sumki2[1].SetActive(false);
        
        M16.SetActive(false);

        for (int i = 0; i < GameObjectForActiveBetweenParts.Length; i++)
        {
            // Null entries in the array are skipped.
            if (GameObjectForActiveBetweenParts[i] != null)
                GameObjectForActiveBetweenParts[i].SetActive(true);
        }

        TutorialHandler.I.enabled = true;
        Rec.SetActive(false);
        // The control object is set here and again in OnEndLook, just before SetUserControl hands
        // control to the user.
        Player.CurrentObjectPlayerControl = Player.Info.TF;
        TutorialHandler.I.OnLooktutorialComplete += OnEndLook;

        if (End != null)
            End();
    }

    void OnEndLook()
    {
        TutorialHandler.I.OnLooktutorialComplete -= OnEndLook;
        Player.CurrentObjectPlayerControl = Player.Info.TF;
        PlayerController.I.SetUserControl();
    }

    void PlayDialog(int n)
    {
        MissionsDialogs.PlayDialog(0, n, null, false);
    }

    #endregion
}
