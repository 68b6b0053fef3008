/*
 * Abstract base for the puzzle cryptics that the player works through the CrypticInteract ability.
 * It holds the run's success flag, the start, stop, success and fail flow, and the events raised
 * along that flow. StartRepair notes the start time, clears success, raises the activation and
 * trigger events, and calls Activate, which starts the subclass's play and publishes the start on
 * the view event bus. Success and Fail set the flag, notify their Action and UnityEvent listeners,
 * and stop the play (Fail stops it only when stopCrypticOnFail is set). Static counters shared by
 * all instances track how many cryptics are alive and the frame of the last stop.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using FMOD.Studio;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character;
using Sirenix.OdinInspector;
using UI;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public abstract partial class CrypticCore : MonoBehaviour, IAbilityActivator, IStatCollectionHolder, ITaggable
{
    /// <summary>
    /// Static, so it holds the frame of the most recent stop across all cryptics, not per instance.
    /// </summary>
    public static int FrameStopped;

    public bool _isPowered;
    /// <summary>
    /// Set only by Success; cleared by Fail, NewCombination and StartRepair. CompletedSuccessfully
    /// and SystemCompleted both read it.
    /// </summary>
    public bool _completionSuccess;

    public SYSALIN.Game.Player.Player _player;

    /// <summary>
    /// Plain Action callbacks raised next to the matching UnityEvents; OnSuccess fires before
    /// CompletionSuccess, and OnFail fires before CompletionFail.
    /// </summary>
    public Action<CrypticCore> OnSuccess;
    public Action<CrypticCore> OnFail;
    public Action<CrypticCore> OnStoppedWithoutCompletion;

    /// <summary>
    /// When false, a failed attempt does not call StopCrypticGameplay, and the play keeps running.
    /// </summary>
    [SerializeField] public bool stopCrypticOnFail;

    public StatTagCollection _stats;
    public readonly Transform holderTransform;

    public ModifiableFloat _playerCrypticSkill;

    public CrypticInteractionType InteractionType;

    [SerializeField] public CsTag[] csTags;

    /// <summary>
    /// Stored by StartCrypticGameplay and run last by Success, after the stop has been published.
    /// Activate passes null, so on that path nothing runs.
    /// </summary>
    public Action _onCompleted;

    public abstract void OnAbilityInput(AbilityInputData inputData);

    public Transform HolderTransform => holderTransform;
    public StatTagCollection Stats => _stats;
    public CsTag[] CsTags => csTags;

    #region Game Settings

    public bool IsPowered
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _isPowered;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            _isPowered = value;
        }
    }

    #endregion

    #region Unity Loop

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // Stats is null until Awake has run.
        _stats = new StatTagCollection(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Activate()
    {
        StartCrypticGameplay(null);
        // Published after StartCrypticGameplay, so view listeners see a play that has already
        // started. The ?. skips publishing when no bus instance exists.
        SYSALIN.Client.ViewEventBus.Instance?.OnCrypticGameplayStarted.Publish(this);
    }

    public Type[] ActivatedAbilityTypes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Builds a new array on each call.
            return new[] { typeof(CrypticInteract) };
        }
    }

    public string[] ActivatedCharacterStates { [MethodImpl(MethodImplOptions.NoInlining)] get; }

    #endregion

    #region Common Game Methods

    public bool CompletedSuccessfully => _completionSuccess;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void StartCrypticGameplay(Action callback)
    {
        // Overrides must still store the callback (for example by calling base), or Success has
        // nothing to run.
        _onCompleted = callback;
    }

    /// <summary>
    /// Ends the play: the frame is noted, and listeners hear when it ended without a success.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void StopCrypticGameplay()
    {
        FrameStopped = Time.frameCount;
        // Success sets the flag before it stops, so this event fires only for a failed or
        // abandoned play.
        if (!_completionSuccess)
        {
            OnStoppedWithoutCompletion?.Invoke(this);
        }
        SYSALIN.Client.ViewEventBus.Instance?.OnCrypticGameplayStopped.Publish();
    }

    /// <summary>
    /// The puzzle is solved: listeners hear it, the play stops and the start's callback runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Success()
    {
        // The flag is set before StopCrypticGameplay, so that stop does not also raise
        // OnStoppedWithoutCompletion.
        _completionSuccess = true;
        OnSuccess?.Invoke(this);
        CompletionSuccess.Invoke(this);
        StopCrypticGameplay();
        _onCompleted?.Invoke();
    }

    /// <summary>
    /// A failed attempt: listeners hear it, and the play stops when the cryptic stops on a fail.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Fail()
    {
        // Clearing the flag first means a stop triggered here also raises
        // OnStoppedWithoutCompletion.
        _completionSuccess = false;
        SuccessiveCorrects = 0;
        OnFail?.Invoke(this);
        CompletionFail.Invoke(this);
        if (stopCrypticOnFail)
        {
            StopCrypticGameplay();
        }
    }

    #region Stats

    /// <summary>
    /// Each cryptic calls this on a correct input: the sound plays and the input counts into the
    /// run that grades a success.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayCorrectInputSound()
    {
        SoundSystem.Instance.PlayEvent(UiSoundsTable.DefectCorrectInput);
        CountCorrectInput();
    }

    #endregion

    #endregion

    public void ApplyMod(StatMod mod)
    {
    }

    public void RemoveMod(IModifierSource mod)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetDifficulty(int value)
    {
    }

    #region Session Reporting

    /// <summary>
    /// Raised when a cryptic is destroyed, and once more without arguments when it was the last.
    /// </summary>
    public static event Action<CrypticCore> OnCrypticDestroyed;
    public static event Action OnCrypticsDestroyed;
    public static event Action<CrypticCore> OnCrypticActivated;

    /// <summary>
    /// Incremented on every OnEnable and decremented on OnDestroy. When it reaches zero,
    /// OnCrypticsDestroyed fires after OnCrypticDestroyed.
    /// </summary>
    public static int LiveCryptics;

    /// <summary>
    /// The ship system this cryptic guards, and the cryptic's own id.
    /// </summary>
    public GUIDUnion MySystemGuid;
    public GUIDUnion GUID;

    /// <summary>
    /// The game time the current hack started at.
    /// </summary>
    public float HackTime;

    public GameObject triggerableItem;

    /// <summary>
    /// Created inline, so listeners can be added and Invoke called without a null check, even on
    /// instances built in code.
    /// </summary>
    public UnityEngine.Events.UnityEvent<CrypticCore> CompletionSuccess = new UnityEngine.Events.UnityEvent<CrypticCore>();
    public UnityEngine.Events.UnityEvent<CrypticCore> CompletionFail = new UnityEngine.Events.UnityEvent<CrypticCore>();
    public UnityEngine.Events.UnityEvent<CrypticCore> OnTriggered = new UnityEngine.Events.UnityEvent<CrypticCore>();

    [SerializeField] public SYSALIN.Input.InputActionReferences inputActionReferences;

    public CrypticView Crypyic = new CrypticView();

    public SpacecraftLink AttachedSpacecraft;

    /// <summary>
    /// Set when the repair was paid for with upgraded ore.
    /// </summary>
    public bool _circuteOreUpgraded;

    public Component playerController;

    public int CombinationWordCount;
    public int CombinationMaxDigits;
    public int CombinationComplexity;
    /// <summary>
    /// Set by ResetFailCount; Fail does not change it.
    /// </summary>
    public int FailsLeft;
    public bool InputEnabled;

    public string Name => name;

    public bool SystemCompleted => _completionSuccess;

    public SYSALIN.Input.InputActionReferences InputActionReferences => inputActionReferences;

    public void OnEnable()
    {
        LiveCryptics++;
    }

    public void OnDestroy()
    {
        // Clamped, so a destroy without a matching enable cannot drive the count below zero.
        LiveCryptics = Math.Max(0, LiveCryptics - 1);
        OnCrypticDestroyed?.Invoke(this);

        if (LiveCryptics == 0)
        {
            OnCrypticsDestroyed?.Invoke();
        }
    }

    public void EnableInput()
    {
        InputEnabled = true;
    }

    public void DisableInput()
    {
        InputEnabled = false;
    }

    /// <summary>
    /// Sets up a fresh puzzle of that many words, digits and complexity.
    /// </summary>
    public void NewCombination(int wordCount, int maxDigits, int complexity)
    {
        CombinationWordCount = wordCount;
        CombinationMaxDigits = maxDigits;
        CombinationComplexity = complexity;
        _completionSuccess = false;
    }

    public void ResetFailCount(int allowedFails)
    {
        FailsLeft = allowedFails;
    }

    /// <summary>
    /// Starts the repair hack: the clock starts and listeners hear that it was triggered.
    /// </summary>
    public void StartRepair()
    {
        // Time.time is scaled game time in seconds since startup.
        HackTime = Time.time;
        _completionSuccess = false;
        OnCrypticActivated?.Invoke(this);
        OnTriggered.Invoke(this);
        // Activate runs last, after all trigger listeners have run.
        Activate();
    }

    /// <summary>
    /// Ends the hack as failed and tells the listeners.
    /// </summary>
    public void OnFailure()
    {
        Fail();
    }

    /// <summary>
    /// Ends the hack as solved and tells the listeners.
    /// </summary>
    public void OnCompletion()
    {
        Success();
    }

    /// <summary>
    /// The console camera's angles while the player works the cryptic.
    /// </summary>
    [Serializable]
    public class CrypticView
    {
        public float pitch;
        public float yaw;
    }

    /// <summary>
    /// The spacecraft whose helm this cryptic is mounted at.
    /// </summary>
    [Serializable]
    public class SpacecraftLink
    {
        /// <summary>
        /// Created inline, so every link has its own set of helm events.
        /// </summary>
        public HelmOperators helmOperators = new HelmOperators();
    }

    /// <summary>
    /// The helm's crew events: the helm opening and closing, and a player entering or leaving the
    /// cryptic.
    /// </summary>
    public class HelmOperators
    {
        public event Action OnOpenHelm;
        public event Action OnCloseHelm;
        public event Action OnCrypticEntry;
        public event Action OnCrypticExit;

        /// <summary>
        /// Each Throw method raises its event only when it has subscribers.
        /// </summary>
        public void ThrowOpenHelmEvent() => OnOpenHelm?.Invoke();
        public void ThrowCloseHelmEvent() => OnCloseHelm?.Invoke();
        public void ThrowCrypticEntryEvent() => OnCrypticEntry?.Invoke();
        public void ThrowCrypticExitEvent() => OnCrypticExit?.Invoke();
    }

    #endregion
}
