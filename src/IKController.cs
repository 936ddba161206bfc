using System;
using UnityEngine;

/// <summary>
/// Inverse kinematics of the character: the weapon aimed at the combat target, and hands placed on
/// given transforms.
/// </summary>
public class IKController : MonoBehaviour
{
    [Serializable]
    public class AimSettings
    {
        /// <summary>
        /// The point of the held weapon that is aimed; null when no weapon is held.
        /// </summary>
        public Transform AimTransform;
    }

    [Serializable]
    public class Limb
    {
        public AvatarIKGoal Goal;
        public bool Active;

        private Transform target;
        private float rotationWeight;
        private float positionWeight;

        /// <summary>
        /// A negative weight leaves that part to the animation.
        /// </summary>
        public void SetPosition(Transform targ, float rotWeight, float posWeight)
        {
            target = targ;
            rotationWeight = Mathf.Clamp01(rotWeight);
            positionWeight = Mathf.Clamp01(posWeight);
        }

        public void Apply(Animator anim)
        {
            bool on = Active && target != null;
            anim.SetIKPositionWeight(Goal, on ? positionWeight : 0f);
            anim.SetIKRotationWeight(Goal, on ? rotationWeight : 0f);
            if (on)
            {
                anim.SetIKPosition(Goal, target.position);
                anim.SetIKRotation(Goal, target.rotation);
            }
        }
    }

    [Serializable]
    public class LocalSettings
    {
        public Limb rightHand = new Limb { Goal = AvatarIKGoal.RightHand };
        public Limb leftHand = new Limb { Goal = AvatarIKGoal.LeftHand };

        public void ActiveAll(bool state)
        {
            rightHand.Active = state;
            leftHand.Active = state;
        }
    }

    public AimSettings AimIK = new AimSettings();
    public LocalSettings Local = new LocalSettings();

    private Animator anim;
    private CharacterCombat combat;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        combat = GetComponent<CharacterCombat>();
    }

    private void OnAnimatorIK(int layerIndex)
    {
        bool aim = AimIK.AimTransform != null && combat != null && combat.AimTarget != null;
        anim.SetLookAtWeight(aim ? 1f : 0f);
        if (aim)
        {
            anim.SetLookAtPosition(combat.AimTarget.position);
        }
        Local.rightHand.Apply(anim);
        Local.leftHand.Apply(anim);
    }
}
