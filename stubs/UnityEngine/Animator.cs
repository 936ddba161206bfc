// Stands in for the Unity engine: animation. Nothing is played: the Animator keeps its
// parameters, its layers' weights and the state that PlayInFixedTime and CrossFadeInFixedTime
// set; every clip lasts one second. The root moves as a locomotion blend tree would: the float
// parameters "X" and "Z" are the sideways and forward speed, one unit being RootSpeed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length => 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Keeps the clips put in place of the controller's clips, by name.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { return clips.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { clips[name] = value; }
        }
    }

    public class AnimatorControllerParameter
    {
        public int nameHash { get; internal set; }
    }

    public enum AvatarIKGoal
    {
        LeftFoot = 0,
        RightFoot = 1,
        LeftHand = 2,
        RightHand = 3
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
        CullCompletely
    }

    public enum AvatarTarget
    {
        Root,
        Body,
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    public enum HumanBodyBones
    {
        Hips = 0,
        Neck = 9,
        Head = 10,
        LeftHand = 17,
        RightHand = 18
    }

    public struct MatchTargetWeightMask
    {
        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }

        public Vector3 positionXYZWeight { get; set; }

        public float rotationWeight { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash)
        {
            shortNameHash = hash;
        }

        public int shortNameHash { get; }

        /// <summary>
        /// Always 1 in this stub; in Unity it is the speed set on the state.
        /// </summary>
        public float speed => 1f;
    }

    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, int> states = new Dictionary<int, int>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimatorCullingMode cullingMode { get; set; }

        public bool applyRootMotion { get; set; }

        public bool isInitialized => isActiveAndEnabled;

        /// <summary>
        /// Always false in this stub, where MatchTarget ends at once; in Unity it is true while a
        /// match is under way.
        /// </summary>
        public bool isMatchingTarget => false;

        /// <summary>Metres per second of the root at a locomotion parameter of 1 (a run).</summary>
        const float RootSpeed = 4f;

        static readonly int x = StringToHash("X");
        static readonly int z = StringToHash("Z");

        /// <summary>The root's move in this frame, from the locomotion parameters.</summary>
        public Vector3 deltaPosition
        {
            get
            {
                floats.TryGetValue(x, out float side);
                floats.TryGetValue(z, out float forward);
                return transform.rotation * new Vector3(side, 0f, forward) * (RootSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// Always no turn in this stub; in Unity it is the root's rotation from the clips being
        /// played, so root motion here never turns the object.
        /// </summary>
        public Quaternion deltaRotation => Quaternion.identity;

        /// <summary>Unity's name hash: the CRC-32 of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (char c in name)
            {
                crc ^= (byte)c;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return (int)~crc;
        }

        /// <summary>The parameters set so far: there is no controller asset to list them.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                foreach (int id in floats.Keys)
                {
                    list.Add(new AnimatorControllerParameter { nameHash = id });
                }
                foreach (int id in bools.Keys)
                {
                    list.Add(new AnimatorControllerParameter { nameHash = id });
                }
                return list.ToArray();
            }
        }

        // Inverse kinematics moves bones when a pose is drawn: nothing is drawn here.
        public void SetIKPositionWeight(AvatarIKGoal goal, float value)
        {
        }

        public void SetIKRotationWeight(AvatarIKGoal goal, float value)
        {
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
        {
        }

        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
        {
        }

        public void SetLookAtWeight(float weight)
        {
        }

        public void SetLookAtPosition(Vector3 lookAtPosition)
        {
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public bool GetBool(int id)
        {
            return bools.TryGetValue(id, out bool value) && value;
        }

        public void SetTrigger(int id)
        {
            // Here the trigger stays set until something sets the bool back; in Unity a transition
            // that uses a trigger resets it.
            bools[id] = true;
        }

        public void SetFloat(int id, float value)
        {
            floats[id] = value;
        }

        /// <summary>Moves the parameter towards the value, the more the longer deltaTime is
        /// against dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            floats.TryGetValue(id, out float current);
            floats[id] = dampTime <= 0f ? value : current + (value - current) * Mathf.Clamp01(deltaTime / dampTime);
        }

        public float GetLayerWeight(int layerIndex)
        {
            return weights.TryGetValue(layerIndex, out float weight) ? weight : layerIndex == 0 ? 1f : 0f;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            weights[layerIndex] = weight;
        }

        public void PlayInFixedTime(int stateNameHash, int layer, float fixedTime)
        {
            // The time is ignored, and layer -1 goes to layer 0; in Unity -1 plays the first state
            // with that hash on any layer.
            states[Math.Max(layer, 0)] = stateNameHash;
        }

        public void PlayInFixedTime(string stateName, int layer, float fixedTime)
        {
            PlayInFixedTime(StringToHash(stateName), layer, fixedTime);
        }

        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f)
        {
            states[Math.Max(layer, 0)] = stateHashName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            states.TryGetValue(layerIndex, out int hash);
            return new AnimatorStateInfo(hash);
        }

        /// <summary>No transition is ever under way.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return default;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            // Always one fresh clip in this stub, whatever the layer; in Unity it lists the clips
            // the current state plays.
            return new[] { new AnimatorClipInfo(new AnimationClip()) };
        }

        /// <summary>
        /// Does nothing in this stub; in Unity it steps the animation on by deltaTime.
        /// </summary>
        public void Update(float deltaTime)
        {
        }

        /// <summary>No clip plays: the root is at the target at once, as far as the mask weighs.</summary>
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
        {
            Vector3 p = transform.position;
            Vector3 w = weightMask.positionXYZWeight;
            transform.position = new Vector3(p.x + (matchPosition.x - p.x) * w.x, p.y + (matchPosition.y - p.y) * w.y, p.z + (matchPosition.z - p.z) * w.z);
            transform.rotation = Quaternion.Lerp(transform.rotation, matchRotation, weightMask.rotationWeight);
        }

        public void InterruptMatchTarget(bool completeMatch)
        {
        }

        /// <summary>The descendant named after the bone ("Hips", or ending so, as "mixamorig:Hips"),
        /// or null.</summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            string bone = humanBoneId.ToString();
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
            {
                if (t.name != null && t.name.EndsWith(bone, StringComparison.OrdinalIgnoreCase))
                {
                    return t;
                }
            }
            return null;
        }
    }
}
