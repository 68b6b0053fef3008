// Stand-in for the Unity engine's animation module (UnityEngine.AnimationModule) an Animator that keeps its parameters and the state it was told to play, legacy Animation, clips and state machine behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's animation types so that code using them runs without the engine. Animator
    /// parameters are kept in dictionaries keyed by StringToHash of the name, and Play, CrossFade
    /// and their variants all record the named state for a layer at once. The legacy Animation
    /// component keeps one state object per clip name and marks the one that was played as enabled.
    /// Nothing here advances over time.
    /// </summary>
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public enum HumanBodyBones
    {
        Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
        LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
        LeftToes, RightToes, LeftEye, RightEye, Jaw, UpperChest = 54, LastBone = 55
    }

    /// <summary>A parameter of an animator controller.</summary>
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    /// <summary>The state an animator layer is in: the one last played on it.</summary>
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; set; }
        public int shortNameHash { get; set; }
        public int nameHash => fullPathHash;
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public float speed { get; set; }
        public float speedMultiplier { get; set; }
        public int tagHash { get; set; }
        public bool loop { get; set; }
        public bool IsName(string name) => Animator.StringToHash(name) == shortNameHash || Animator.StringToHash(name) == fullPathHash;
        public bool IsTag(string tag) => Animator.StringToHash(tag) == tagHash;
    }

    public struct AnimatorTransitionInfo
    {
        public int fullPathHash { get; set; }
        public int nameHash { get; set; }
        public float normalizedTime { get; set; }
        public float duration { get; set; }
        public bool anyState { get; set; }
        public bool IsName(string name) => Animator.StringToHash(name) == nameHash;
    }

    public class Motion : Object
    {
        public bool isLooping { get; set; }
    }

    public class AnimationClip : Motion
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt)
        {
            var list = new List<AnimationEvent>(events) { evt };
            events = list.ToArray();
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>Swaps clips of a controller; the overrides are kept by clip.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> _overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController()
        {
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get => _overrides.TryGetValue(name, out var c) ? c : null;
            set => _overrides[name] = value;
        }

        public AnimationClip this[AnimationClip clip]
        {
            get => clip != null && _overrides.TryGetValue(clip.name ?? string.Empty, out var c) ? c : clip;
            set { if (clip != null) _overrides[clip.name ?? string.Empty] = value; }
        }

        public int overridesCount => _overrides.Count;

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            overrides.Clear();
            if (runtimeAnimatorController != null)
            {
                foreach (var clip in runtimeAnimatorController.animationClips)
                {
                    overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(clip, this[clip]));
                }
            }
        }

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            foreach (var pair in overrides)
            {
                this[pair.Key] = pair.Value;
            }
        }
    }

    public class Avatar : Object
    {
        /// <summary>
        /// This is always true in this stub, whereas Unity reports whether the avatar was built
        /// correctly.
        /// </summary>
        public bool isValid => true;
        public bool isHuman { get; set; }
    }

    public class AvatarMask : Object
    {
    }

    /// <summary>An animator: parameters are kept by hash, Play/CrossFade set the layer's current state, triggers stay set until reset.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();
        private readonly List<AnimatorControllerParameter> _parameters = new List<AnimatorControllerParameter>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorStateOnDisable { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get => keepAnimatorStateOnDisable; set => keepAnimatorStateOnDisable = value; }
        /// <summary>
        /// This is always true in this stub, whereas Unity reports false until the animator has
        /// been initialised.
        /// </summary>
        public bool isInitialized => true;
        public bool hasBoundPlayables => false;
        public bool isHuman => avatar != null && avatar.isHuman;
        public bool fireEvents { get; set; } = true;
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public int layerCount { get; set; } = 1;
        /// <summary>
        /// Root motion is not computed, so this delta and the velocities below are always zero,
        /// unlike Unity, which reports the motion of the last evaluated frame.
        /// </summary>
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public Vector3 velocity => Vector3.zero;
        public Vector3 angularVelocity => Vector3.zero;
        public Vector3 rootPosition { get; set; }
        public Quaternion rootRotation { get; set; } = Quaternion.identity;
        public bool stabilizeFeet { get; set; }
        public float playbackTime { get; set; }

        public AnimatorControllerParameter[] parameters => _parameters.ToArray();
        public int parameterCount => _parameters.Count;

        /// <summary>Deterministic hash of a name (the same name always gives the same number).</summary>
        public static int StringToHash(string name)
        {
            if (name == null)
            {
                return 0;
            }
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return (int)h;
            }
        }

        private void Note(string name, AnimatorControllerParameterType type)
        {
            foreach (var p in _parameters)
            {
                if (p.name == name)
                {
                    return;
                }
            }
            _parameters.Add(new AnimatorControllerParameter { name = name, type = type });
        }

        public AnimatorControllerParameter GetParameter(int index) => _parameters[index];

        public void SetFloat(string name, float value) { Note(name, AnimatorControllerParameterType.Float); SetFloat(StringToHash(name), value); }
        /// <summary>
        /// The damp and delta times are ignored and the value is set at once, whereas Unity moves
        /// the parameter toward the value over the damp time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public void SetFloat(int id, float value) => _floats[id] = value;
        public void SetFloat(int id, float value, float dampTime, float deltaTime) => SetFloat(id, value);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0f;

        public void SetInteger(string name, int value) { Note(name, AnimatorControllerParameterType.Int); SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) => _ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _ints.TryGetValue(id, out var v) ? v : 0;

        public void SetBool(string name, bool value) { Note(name, AnimatorControllerParameterType.Bool); SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;

        public void SetTrigger(string name) { Note(name, AnimatorControllerParameterType.Trigger); SetTrigger(StringToHash(name)); }
        /// <summary>
        /// A trigger is stored as a bool and stays true until ResetTrigger or Rebind, whereas Unity
        /// clears a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(int id) => _bools[id] = true;
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => _bools[id] = false;

        public void SetLayerWeight(int layerIndex, float weight) => _layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => _layerWeights.TryGetValue(layerIndex, out var w) ? w : (layerIndex == 0 ? 1f : 0f);
        /// <summary>
        /// This always gives -1, even for a layer that exists, whereas Unity returns the index of
        /// the named layer.
        /// </summary>
        public int GetLayerIndex(string layerName) => -1;
        public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : null;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int l = layer < 0 ? 0 : layer;
            _states[l] = new AnimatorStateInfo
            {
                shortNameHash = stateNameHash,
                fullPathHash = stateNameHash,
                normalizedTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime,
                speed = 1f,
                speedMultiplier = 1f,
            };
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) => Play(stateName, layer);
        public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity) => Play(stateNameHash, layer);
        /// <summary>
        /// The transition duration is ignored and the state switches immediately, so IsInTransition
        /// stays false, unlike Unity, which blends over the given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f) => Play(stateHashName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f) => Play(stateName, layer);
        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f) => Play(stateHashName, layer);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _states.TryGetValue(layerIndex, out var s) ? s : default;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        public bool HasState(int layerIndex, int stateID) => _states.TryGetValue(layerIndex, out var s) && s.shortNameHash == stateID;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];

        /// <summary>
        /// This always gives null, whereas Unity returns the bone's transform on a humanoid rig.
        /// </summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => null;
        public void Rebind()
        {
            _floats.Clear();
            _ints.Clear();
            _bools.Clear();
            _states.Clear();
        }
        /// <summary>
        /// This does nothing, whereas Unity evaluates the animator for the given delta time.
        /// </summary>
        public void Update(float deltaTime) { }
        public void WriteDefaultValues() { }
        public void StopPlayback() { }
        public void StartPlayback() { }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime = 1f) { }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }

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

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
    }

    /// <summary>A script on an animator state; the engine calls these as states are entered and left.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    /// <summary>A legacy animation state.</summary>
    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip != null ? clip.length : 0f;
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>The legacy Animation component: clips by name; Play marks one playing until Stop.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying
        {
            get
            {
                foreach (var s in _states.Values)
                {
                    if (s.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AnimationState this[string name] => _states.TryGetValue(name, out var s) ? s : null;

        public void AddClip(AnimationClip clip, string newName) => _states[newName] = new AnimationState { name = newName, clip = clip };
        public void RemoveClip(string clipName) => _states.Remove(clipName);
        public int GetClipCount() => _states.Count;

        public bool Play(PlayMode mode = PlayMode.StopSameLayer) => clip != null && Play(clip.name, mode);

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (!_states.TryGetValue(animation, out var s))
            {
                if (clip == null || clip.name != animation)
                {
                    return false;
                }
                s = new AnimationState { name = animation, clip = clip };
                _states[animation] = s;
            }
            Stop();
            s.enabled = true;
            s.time = 0f;
            return true;
        }

        /// <summary>
        /// There is no fade in this stub; this plays the named clip at once, as Play does.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
        public bool IsPlaying(string name) => _states.TryGetValue(name, out var s) && s.enabled;

        public void Stop()
        {
            foreach (var s in _states.Values)
            {
                s.enabled = false;
            }
        }

        public void Stop(string name)
        {
            if (_states.TryGetValue(name, out var s))
            {
                s.enabled = false;
            }
        }

        public void Rewind()
        {
            foreach (var s in _states.Values)
            {
                s.time = 0f;
            }
        }

        /// <summary>
        /// This does nothing, whereas Unity samples the current animation state onto the object.
        /// </summary>
        public void Sample() { }
        public System.Collections.IEnumerator GetEnumerator() => _states.Values.GetEnumerator();
    }
}
