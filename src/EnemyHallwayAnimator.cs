/*
 * Wraps the enemy's Animator in cover and fire commands. Each command fetches the Animator if none
 * is cached. PopOut sets the fire bool. PopBack clears it and sets the cover bool for the given
 * cover type, and EnemyHallway stores their return values as its out-of-cover flag.
 */
using UnityEngine;

public class EnemyHallwayAnimator : MonoBehaviour {
    public Animator anim;

    // Use this for initialization
    void OnEnable() {
        if (!anim) anim = GetComponent<Animator>();
    }

    void Awake() {
        anim = GetComponent<Animator>();
    }

    public bool PopOut() {
        if (!anim)
            anim = GetComponent<Animator>();
        if (anim) {
            anim.SetBool(AnimHashes.b_Fire, true);
            return true;
        }
        return false;
    }

    public bool PopBack(CoverType coverType) {
        if (!anim)
            anim = GetComponent<Animator>(); 
        if (anim) {
            anim.SetBool(AnimHashes.b_Fire, false);
            switch (coverType) {
                case CoverType.TALL_L:
                    anim.SetBool(AnimHashes.b_CoverL, true);
                    break;
                case CoverType.TALL_R:
                    anim.SetBool(AnimHashes.b_CoverR, true);
                    break;
                case CoverType.LOW:
                    anim.SetBool(AnimHashes.b_Crouch, true);
                    break;
                default:
                    break;
            }
        }
        // Always returns false, even when no Animator exists, because the caller reads the result
        // as being out of cover.
        return false;
    }

    public void ReloadAnimation(bool isReload) {
        if (anim) {
            anim.SetBool(AnimHashes.b_Reload, isReload);
        }
    }

    public void DeathAnimation() {
        if (!anim)
            anim = GetComponent<Animator>();
        // The trigger is set only on an initialized Animator, to avoid setting it on an Animator
        // that is not ready.
        if (anim && anim.isInitialized) {
            anim.SetTrigger(AnimHashes.t_FallGround);
            anim.SetBool(AnimHashes.b_Crouch, false);
        }
    }

    #region FIRE_CYCLE
    public void FireCycle() {

    }

    public int ReturnShootingMode() {
        // Left cover gives 1, right cover 2, and no Animator or neither cover bool gives 0; left
        // wins if both are set.
        return anim && anim.GetBool(AnimHashes.b_CoverL) ? 1 : anim && anim.GetBool(AnimHashes.b_CoverR) ? 2 : 0;
    }
    #endregion
}
