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

public abstract class CrypticCore : MonoBehaviour, IAbilityActivator, IStatCollectionHolder, ITaggable
{
    public static int FrameStopped;

    public bool _isPowered;
    public bool _completionSuccess;

    public SYSALIN.Game.Player.Player _player;

    public Action<CrypticCore> OnSuccess;
    public Action<CrypticCore> OnFail;
    public Action<CrypticCore> OnStoppedWithoutCompletion;

    [SerializeField] public bool stopCrypticOnFail;

    public StatTagCollection _stats;
    public readonly Transform holderTransform;

    public ModifiableFloat _playerCrypticSkill;

    public CrypticInteractionType InteractionType;

    [SerializeField] public CsTag[] csTags;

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
        _stats = new StatTagCollection(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Activate()
    {
        StartCrypticGameplay(null);
    }

    public Type[] ActivatedAbilityTypes
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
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
        _onCompleted = callback;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void StopCrypticGameplay()
    {
        
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Success()
    {
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Fail()
    {
    }

    #region Stats

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PlayCorrectInputSound()
    {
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
}
