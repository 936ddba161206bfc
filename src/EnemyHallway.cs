/*
 * Runs one hallway enemy's cover-fire loop and its death and revival. While State is ACTIVE,
 * Update steps InnerState from HIDE to RELOAD_GUN, which waits 2 to 4 seconds, then to STICK_OUT,
 * which pops the enemy out and starts the Aiming coroutine, then to SHOOTING, which feeds attack
 * input toward the player, and back to HIDE. The Healther's OnDeath event calls Death, which marks
 * the enemy DEAD, frees its cover points, hides its marker and deactivates the object a second
 * later. SetActive revives a dead enemy through Ressurrection before making it ACTIVE. The marker
 * methods lazily build a UI targeting marker.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;


public enum EnemyHallwayState {PREPARE, ACTIVE, DEAD };
public enum ActionState { HIDE, STICK_OUT, SHOOTING, RELOAD_GUN };
public class EnemyHallway : MonoBehaviour {

    public int ID;
    public bool highlighted;

    /// <summary>
    /// Holds the animator's last return value: PopOut gives true and PopBack always gives false.
    /// </summary>
    private bool outOfCover = false;

    private ActionState InnerState = ActionState.RELOAD_GUN;
    /// <summary>
    /// Defaults to PREPARE, the first enum value, so Update runs no combat until SetActive is
    /// called.
    /// </summary>
    private EnemyHallwayState State;

    public GameObject hitPrefab;
    private Transform tform;
    private Transform playerTransform;
    [HideInInspector]
    public Healther selfHealther;
    private CapsuleCollider mainCollider;
    private GameObject selfTargetMarker, targeterPanel;
    private NewTargeter selfTargeter;
    public GameObject targetPos;
    /// <summary>
    /// One cached one-second wait, reused by every StartBleed run.
    /// </summary>
    private YieldInstruction yi = new WaitForSeconds(1f);

    private float coverTimer = 0f, reloadTimer = 0f;
    private Coroutine aimingCrtn;

    /// <summary>
    /// Static, so it is shared by every enemy; it receives the dying enemy's ID.
    /// </summary>
    public static event Action<int> DeathAnalyticEvent;
    public event UnityAction OnDeath;

    private CoverType coverType;
    public CoverPoint coverPoint;
    public CoverPoint positionPointTemp;
    private CharacterInfo m_Character;
    private Transform coverPos;
    private Transform ObjectTransform;
    public EnemyHallwayAnimator anim;

    void Awake() {
        tform = transform;
        // Healther, collider, CharacterInfo and the animator are all read from child 0, so the
        // model must stay the first child.
        ObjectTransform = tform.GetChild(0);
        selfHealther = ObjectTransform.GetComponent<Healther>();
        mainCollider = ObjectTransform.GetComponent<CapsuleCollider>();
        m_Character = ObjectTransform.GetComponent<CharacterInfo>();
    }

    // Use this for initialization
    void OnEnable() {
        anim = ObjectTransform.GetComponent<EnemyHallwayAnimator>();
        if(selfHealther)selfHealther.OnDeath += Death;
        if (coverPoint) {
            coverPos = coverPoint.selfTransform;
            coverType = coverPoint.type;
        }
        else {
            // With no cover point the enemy uses TALL_B, for which PopBack sets no cover bool.
            coverType = CoverType.TALL_B;
        }
        if (Player.Info.TF) {
            playerTransform = Player.Info.TF;
        }
        InnerState = ActionState.HIDE;
        // PopBack returns false, so each enable starts the enemy in cover.
        outOfCover = anim.PopBack(coverType);
    }

    public WeaponsKinds WeaponsKinds = WeaponsKinds.M_2004;

    void Start()
    {
        CharacterHelper.GiveCharacterWeapon(gameObject , WeaponsKinds , 0);
    }

    void OnDisable() {
        if(selfHealther)selfHealther.OnDeath -= Death;
        // OnEnable starts the cycle again from HIDE, which aims anew.
        if (aimingCrtn != null) StopCoroutine(aimingCrtn);
        aimingCrtn = null;
    }

    // Update is called once per frame
    void Update () {
        if(State == EnemyHallwayState.ACTIVE) {
            switch (InnerState) {
                case ActionState.SHOOTING:
                    if (coverTimer > 0f) {
                        coverTimer -= Time.deltaTime;
                    }
                    else {
                        InnerState = ActionState.HIDE;
                    }

                    m_Character.CombatControl.Target = playerTransform;
                    m_Character.CombatControl.InputData.Attack = 1;

                    // The target is flattened to the enemy's own height so the turn is only around
                    // the vertical axis; the Lerp factor of deltaTime*2 eases the facing toward
                    // the player instead of snapping.
                    Vector3 targetDir = playerTransform.position;
                    targetDir.y = tform.position.y;
                    tform.rotation = Quaternion.Lerp(tform.rotation, Quaternion.LookRotation(targetDir - tform.position), Time.deltaTime * 2f);
                    break;
                case ActionState.RELOAD_GUN:
                    if (reloadTimer > 0f) {
                        reloadTimer -= Time.deltaTime;
                    }
                    else {
                        InnerState = ActionState.STICK_OUT;
                    }
                    break;
                // HIDE lasts a single frame: it pops back, picks a 2 to 4 second wait and moves to
                // RELOAD_GUN.
                case ActionState.HIDE:
                    outOfCover = anim.PopBack(coverType);
                    reloadTimer = UnityEngine.Random.Range(2f, 4f);
                    InnerState = ActionState.RELOAD_GUN;
                    break;
                case ActionState.STICK_OUT:
                    // Shooting lasts 1.5 to 2.0 seconds once Aiming switches the state to
                    // SHOOTING. One Aiming runs per stick-out, not one per frame.
                    if (aimingCrtn != null) break;
                    coverTimer = 1.5f + UnityEngine.Random.Range(0f, 0.5f);
                    outOfCover = anim.PopOut();
                    // The delay is MasterScript.rand.NextDouble() plus one second; InnerState
                    // stays STICK_OUT until Aiming switches it.
                    aimingCrtn = StartCoroutine(Aiming((float)(MasterScript.rand.NextDouble() + 1)));
                    break;
            }
        }
        else {
            // An enemy in PREPARE that is still out of cover is popped back once, because PopBack
            // sets outOfCover to false.
            if (outOfCover && State != EnemyHallwayState.DEAD) {
                outOfCover = anim.PopBack(coverType);
            }
        }
	}

    IEnumerator Aiming(float delay) {
        yield return new WaitForSeconds(delay);
        // Clearing the handle first lets the next STICK_OUT start a fresh Aiming.
        aimingCrtn = null;
        InnerState = ActionState.SHOOTING;
    }

    public bool IsDead() {
        return (State == EnemyHallwayState.DEAD);
    }

    void Death(GameObject sender) {
        // Unsubscribing first keeps a repeated death event from running this again until
        // Ressurrection subscribes once more.
        selfHealther.OnDeath -= Death;

        if(DeathAnalyticEvent != null) {
            DeathAnalyticEvent(ID);
        }
        State = EnemyHallwayState.DEAD;
        SetNewLayer();
        if(coverPoint) coverPoint.SetFreePoint();
        if(positionPointTemp) positionPointTemp.SetFreePoint();
        if(selfTargetMarker) selfTargetMarker.SetActive(false);
        if (OnDeath != null) OnDeath();
        mainCollider.enabled = false;
        if (selfTargeter) selfTargeter.gameObject.SetActive(false);
        // A coroutine cannot start on an inactive object, so the blood effect is skipped when the
        // enemy is already disabled.
        if (gameObject.activeSelf) StartCoroutine(StartBleed());
        anim.DeathAnimation();
        // The object stays visible for one second so the death animation can begin before it is
        // switched off.
        Invoke("DisableEnemy", 1f);
    }

    void SetNewLayer() {
        // Moves this object and every child, inactive ones included, to layer 13.
        tform.gameObject.layer = 13;
        foreach(Transform tr in GetComponentsInChildren<Transform>(true)) {
            tr.gameObject.layer = 13;
        }
    }

    public void DisableEnemy() {
        if (selfTargeter) selfTargeter.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void SetActive() {
        // Ressurrection sets PREPARE, so ACTIVE has to be set after it.
        if (State == EnemyHallwayState.DEAD) {
            selfHealther.Set_Health_Armor(-1 , -1);
            Ressurrection();
        }
        State = EnemyHallwayState.ACTIVE;
    }

    public void Ressurrection() {
        // Acts only if the Healther reports the enemy alive after its health was reset; it needs
        // coverPoint set, because it reads coverPoint's position.
        if (selfHealther.isLived) {
            transform.position = coverPoint.selfTransform.position;
            mainCollider.enabled = true;
            outOfCover = false;
            State = EnemyHallwayState.PREPARE;
            InnerState = ActionState.HIDE;
            if(selfTargeter) selfTargeter.gameObject.SetActive(true);
            
            // Removing before adding leaves exactly one subscription, even when Death had not yet
            // unsubscribed.
            selfHealther.OnDeath -= Death;
            selfHealther.OnDeath += Death;
        }
    }

    IEnumerator StartBleed()
    {
        yield return yi;
        GameObject BloodFromPool = BulletHitPoolController.I.GetBloodObjectFromPool();
        BloodFromPool.transform.position = tform.position + tform.up * 0.01f;
        BloodFromPool.SetActive(true);
        ParticleSystem bloodParticle = BloodFromPool.GetComponent<ParticleSystem>();
        // The pooled blood object may still be playing, so Stop and then Play restarts the effect.
        bloodParticle.Stop();
        bloodParticle.Play();
    }

    public void StopHighLight() {
        highlighted = false;
        if(!selfTargeter){
            // When no targeter is cached this needs selfTargetMarker to exist.
            selfTargeter = selfTargetMarker.GetComponent<NewTargeter>();
        }
        if (selfTargeter) {
            selfTargeter.highlighted = false;
        }
    }

    public void FireCycle() {
        if(State == EnemyHallwayState.ACTIVE) {
            int shootMode = anim.ReturnShootingMode();
        }
    }

    public void ReloadComplete() {
        StopReload();
    }

    #region MARKERS

    void CreateMarker() {
        selfTargetMarker = Instantiate(PrefabsData.Get("TargetMarkerNew"));
        targeterPanel = ImageViewer.I.Places[1];
        selfTargetMarker.transform.SetParent(targeterPanel.transform);
        // SetParent keeps world scale by default, so local scale is reset to match the panel.
        selfTargetMarker.transform.localScale = Vector3.one;
        selfTargeter = selfTargetMarker.GetComponent<NewTargeter>();
    }

    public void SetMarker() {
        // The marker is built on first use, or again if either part is gone.
        if(!selfTargeter || !selfTargetMarker) 
            CreateMarker();
        selfTargeter.target = targetPos.gameObject;
        selfTargeter.highlighted = highlighted;
    }

    public void SetMarkerVisibility(bool isVisible) {
        if (selfTargeter) {
            selfTargeter.gameObject.SetActive(isVisible);
        }
    }
    #endregion

    #region RELOAD

    void StartReload() {
        if (anim) {
            anim.ReloadAnimation(true);
        }
    }

    void StopReload() {
        if (anim) {
            anim.ReloadAnimation(false);
        }
    }

    #endregion
}
