using UnityEngine;
using UserMessages;
using System;
using System.Collections;
/// <summary>
/// Класс, который отвечает за смерть и переигровку при смерти персонажа
/// </summary>
public class WalkLifeController : MonoBehaviour {
    public static WalkLifeController I;
    /// <summary>
    /// Чтобы не выводить решение окончания игры, то оставить false
    /// </summary>
    public bool IClickedRestart;
    public GameObject VisualDamagePanel;
    public Transform PlayerRespawnPlace;
    private Coroutine damageTake, AfterDeathPlayer;
    private System.Action PreRespawnPlayer, continueAction,restartAction;
    private YieldInstruction yi_VisualDamagePanel;
    private const float TimeToDamageUI = 0.2f;
    private const float TimeScaleToDeath = 0.5f;
    /// <summary>
    /// Устанавливает свои действия перед воскрешением и должен включаться в продолжении игры,
    /// 
    /// Метод BlackScreen.Instance.Show(timer, actStateMachine, unscale); обязустелен. В этом методе должен происходить
    /// 
    /// реалзация переноса на точку воскрешения, положительная даётся инициализатором в Cутсене №9
    /// 
    /// </summary>
    public void SetManualRespawnActions(System.Action preRespawn, System.Action actRestart = null, System.Action actContinue = null) {
        // Null arguments fall back to the built-in death menu, restart and continue.
        PreRespawnPlayer = preRespawn ?? UIDeathPlayer;
        restartAction = actRestart ?? DefaultRestart;
        continueAction = actContinue ?? DefaultContinue;
    }
    /// <summary>
    /// Устанавливает общий метод блека
    /// </summary>
    void DefferedAction(float timer,System.Action act, bool unscale) {
        // The fade runs on unscaled time, so it also works while the time scale is changed.
        BlackScreen.Instance.Show(timer, act, unscale);
    }
    /// <summary>
    /// Устанавливает перезапуск по умолчанию
    /// </summary>
    void DefaultRestart() {
        DefferedAction(1, OnDefaultRestart, true);
    }
    /// <summary>
    /// Действия, которые делаются после того, как экран полностью стал чёрный при перезапуске
    /// </summary>
    void OnDefaultRestart() {
        DefaultRespawnAction();
        // Restarting takes 200 money after the respawn. Continuing does not.
        PlayerController.I.ControlCurrency.Money -= 200;
        BlackScreen.Instance.Hide(1, null);
    }
    public void DefaultContinue() {
        DefferedAction(1, OnDefaultContinue, true);
    }
    private void OnDefaultContinue() {
        DefaultRespawnAction();
        BlackScreen.Instance.Hide(1, null);
    }
    /// <summary>
    /// Стандартный метод воскрешения
    /// </summary>
    public void DefaultRespawnAction() {
        RespawnAction();
        Player.Info.TF.position = PlayerRespawnPlace.position;
        Player.Info.TF.rotation = PlayerRespawnPlace.rotation;
    }
    void OnDeathPlayer() {
        ManagerUserMessages.HideAll();
        // A new death restarts the sequence instead of running two in parallel.
        if (AfterDeathPlayer != null) { StopCoroutine(AfterDeathPlayer); AfterDeathPlayer = null; }
        AfterDeathPlayer = StartCoroutine(FallDeath());
    }
    /// <summary>
    /// Метод, который вызывается при воскрешении
    /// </summary>
    public void OnRespawnPlayer() {
        VisualDamagePanel.SetActive(false);
        TimeManager.SetScaleTime(1);
        // Stopping the death sequence here prevents its death menu from opening after a respawn.
        if (AfterDeathPlayer != null) { StopCoroutine(AfterDeathPlayer); }
        PlayerRespawn(this, null);
    }
    /// <summary>
    /// Метод, который активирует интерфейся по смерти
    /// </summary>
    /// <returns></returns>
    private IEnumerator FallDeath() {
        // The damage flash is stopped first so its ending cannot hide the panel during the death
        // sequence.
        if (damageTake != null) { StopCoroutine(damageTake); damageTake = null; }
        VisualDamagePanel.SetActive(true);
        // WaitForSeconds counts scaled time, so this delay stretches if the time scale is lowered.
        yield return new WaitForSeconds(3f);
        TimeManager.SetScaleTime(1);
        if(PreRespawnPlayer == null) {
            UIDeathPlayer();
        }else {
            PreRespawnPlayer();
        }
    }
    void RestartAction() {
        if (restartAction != null) {
            restartAction();
        }
    }
    void ContinueAction() {
        if (continueAction != null) {
            continueAction();
        }
    }
    /// <summary>
    /// База по умолчанию для воскрешения
    /// </summary>
    public void RespawnAction() {
        TimeManager.SetScaleTime(1);
        VisualDamagePanel.SetActive(false);
        Player.Info.Character.SetDefault(true);
    }

    /// <summary>
    /// true continues the game, false restarts it.
    /// </summary>
    void ChooseAction(bool state) {
        if (state) {
            ContinueAction();
        }else {
            RestartAction();
        }
    }
    void AdContinue() {
        if (AdGenerator.I != null) {
            AdGenerator.I.ShowAnyAD(true, 1, ChooseAction);
        }
    }
    /// <summary>
    /// Дефолт вызова меню по смерти
    /// </summary>
    private void UIDeathPlayer() {
        // When IClickedRestart is set, the menu is skipped and the restart begins at once.
        if (!IClickedRestart) {
            UserMessages.ControllerUserDialogMessage.I.OnDeathPlayer(AdContinue, RestartAction);
        }else {
            I.IClickedRestart = false;
            RestartAction();
        }
    }

    /// <summary>
    /// Event при поучении урона
    /// </summary>
    /// <param name="damage"></param>
    public void OnTakeDamage(int damage) {
        // Only one flash runs at a time. Hits during the 0.2 s flash neither restart nor extend
        // it.
        if (damageTake == null) {
            damageTake = StartCoroutine(OffVisualDamagePanel());
        }
    }

    private IEnumerator OffVisualDamagePanel() {
        VisualDamagePanel.SetActive(true);
        yield return yi_VisualDamagePanel;
        VisualDamagePanel.SetActive(false);
        damageTake = null;
    }

    void OnDestroy() {
        // The static event outlives the scene, so it is reset to an empty handler to drop every
        // subscriber.
        PlayerRespawn = (a, b) => { };
        // The handlers set in Start are taken off the events that outlive this controller.
        GlobalEventInGame.PlayerIsDeath -= OnDeathPlayer;
        GlobalEventInGame.PlayerRespawn -= OnRespawnPlayer;
        if (PlayerController.I != null) { PlayerController.I.ControlHealth.OnTakeDamage -= OnTakeDamage; }
        }
    private void Awake() {
        I = this;
        yi_VisualDamagePanel = new WaitForSeconds(TimeToDamageUI);
    }
    void Start () {
        GlobalEventInGame.PlayerIsDeath += OnDeathPlayer;
        GlobalEventInGame.PlayerRespawn += OnRespawnPlayer;
        // This relies on PlayerController.I, which was set in its Awake before any Start ran.
        PlayerController.I.ControlHealth.OnTakeDamage += OnTakeDamage;
        SetManualRespawnActions(UIDeathPlayer);
    }
    /// <summary>
    /// Событие воскрешения для игрока
    /// </summary>
    public static event EventHandler<EventArgs> PlayerRespawn = (a,b)=> { };
}
