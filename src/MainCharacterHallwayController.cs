/*
 * Drives the player's animator and crouch state while moving between cover points and shooting.
 * Start caches the animator, weapon and move control from Player.Info, so every other method needs
 * Start to have run. SetCoverType records the cover type, and ShootingAnimation uses it when
 * shooting stops: the player stands to fire and crouches again only behind LOW cover. Attack
 * buttons 0 and 1 stand the player up while held and crouch them on release.
 */
using System;
using UnityEngine;

public class MainCharacterHallwayController : CheatKostilForAnimatorLoop {
    Weapon playerWeapon;
    Animator playerAnim;
    ThirdPersonCharacter playerTPCharControl;

    bool isShooting, isCrouch, isRotation;

    public event Action OnStartShootingAnimation, OnEndShootingAnimation;

    private CoverType currentCoverType;
    
    void Start() {
        playerAnim = Player.Info.Anim;
        playerWeapon = Player.Info.WeaponControl;
        playerTPCharControl = Player.Info.MoveControl;
    }

    /// <summary>
    /// Button ids other than 0 and 1 are ignored; state true means pressed.
    /// </summary>
    void I_ClickButtonAttack(int id, bool state) {
        if (id == 0 || id == 1) {
            if (state) {
                playerTPCharControl.IsCrouch = false;
            }
            else {
                playerTPCharControl.IsCrouch = true;
            }
        }
    }

    void OnEnable() {
        UserInterfaceCallback.ClickAttack += I_ClickButtonAttack;
    }

    void OnDisable() {
        UserInterfaceCallback.ClickAttack -= I_ClickButtonAttack;
    }

    public void SetNormalState() {
        StopShooting();
        NoCover();
    }

    public void Shooooooting(bool state) {
        if (state) StartShooting();
        else StopShooting();
    }

    public void StartShooting() {
        ShootingAnimation(true);
    }

    public void StopShooting() {
        ShootingAnimation(false);
        // Only StopShooting raises an event; ending the animation notifies listeners every time,
        // even if shooting was not active.
        if (OnEndShootingAnimation != null) {
            OnEndShootingAnimation();
        }
    }

    public void SetCoverType(CoverType type) {
        currentCoverType = type;
        Begin();
        switch (type) {
            case CoverType.TALL_L:
                SetCoverLeft();
                break;
            case CoverType.TALL_R:
                SetCoverRight();
                break;
            case CoverType.TALL_B:
                // TALL_B leaves the player standing with no cover bools, the same as
                // SetNormalState.
                SetNormalState();
                break;
            case CoverType.LOW:
                // LOW sets b_Center and crouches but leaves b_CoverL and b_CoverR as they were.
                playerAnim.SetBool(AnimHashes.b_Center, true);
                playerTPCharControl.IsCrouch = true;
                break;
            default:
                break;
        }
    }

    #region COVER_CHANGE

    public void SetCoverRight() {
        playerAnim.SetBool(AnimHashes.b_CoverR, true);
        playerAnim.SetBool(AnimHashes.b_CoverL, false);
        playerAnim.SetBool(AnimHashes.b_Center, false);
        playerTPCharControl.IsCrouch = false;
    }

    public void SetCoverLeft() {
        playerAnim.SetBool(AnimHashes.b_Center, false);
        playerAnim.SetBool(AnimHashes.b_CoverR, false);
        playerAnim.SetBool(AnimHashes.b_CoverL, true);
        playerTPCharControl.IsCrouch = false;
    }

    public void NoCover() {
        playerAnim.SetBool(AnimHashes.b_CoverR, false);
        playerAnim.SetBool(AnimHashes.b_CoverL, false);
        playerAnim.SetBool(AnimHashes.b_Center, false);

        playerTPCharControl.IsCrouch = false;
    }
    #endregion

    #region RELOAD
    public void StartReload() {

    }

    public void ReloadComplete() {

    }
    #endregion
    private void GunChanged() {
        playerAnim.SetFloat(AnimHashes.f_WeaponChoose, ((int)playerWeapon.CurrentTypeWeapon - 2));
    }

    void ShootingAnimation(bool isShoot) {
        if (isShoot) {
            playerTPCharControl.IsCrouch = false;
        }
        else {
            // For example, when the last SetCoverType was LOW, stopping crouches the player again;
            // any other cover leaves them standing.
            isCrouch = currentCoverType == CoverType.LOW;
            playerTPCharControl.IsCrouch = isCrouch;
        }
        // The weapon blend value is the weapon-type enum value minus 2, so an enum value of 3
        // gives 1.
        playerAnim.SetFloat(AnimHashes.f_WeaponChoose, ((int)playerWeapon.CurrentTypeWeapon - 2));
        playerAnim.SetBool(AnimHashes.b_Fire, isShoot);
    }

    void ReloadAnimation(bool isReload) {
        isCrouch = currentCoverType == CoverType.LOW;
        playerTPCharControl.IsCrouch = isCrouch;
    }
}
