/*
 * Fades class ability visuals in and out as a composite weapon module reports power. Each
 * OnPoweredOn value sets the animator's IsActive flag and fades every outline handler in the list.
 * The subscription follows the component's enabled state.
 */
using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using UnityEngine;
using UnityEngine.Events;

public class WeaponModuleEmpoweredFXHandler : MonoBehaviour
{
    [SerializeField] public CompositeWeaponModule compositeWeaponModule;


    public UnityEvent OnWeaponEmpowered;
    public UnityEvent OnWeaponUnpowered;
    public Animator FXAnimator;

    public const string FADE_ID = "IsActive";
    public int fadeIDHash;
    public List<ClassAbilityVFXOutlineHandler> classAbilityVFXHandlers;

    public void Awake()
    {
        // The hash is computed once here, while the fade call below sets the parameter by its
        // name.
        fadeIDHash = Animator.StringToHash(FADE_ID);
    }

    public void OnEnable()
    {
        SetupReferences();
    }

    public void SetupReferences()
    {
        compositeWeaponModule.OnPoweredOn += ExternalPowerApplied;
    }
    
    public void OnDisable()
    {
        compositeWeaponModule.OnPoweredOn -= ExternalPowerApplied;
    }

    /// <summary>
    /// True fades in, false fades out.
    /// </summary>
    public void ExternalPowerApplied(bool applied)
    {
        if (applied)
        {
            FadeClassAbilityVisuals(true);
        }
        else
        {
            FadeClassAbilityVisuals(false);
        }
    }

    public void FadeClassAbilityVisuals(bool isFadeIn)
    {
        FXAnimator.SetBool(FADE_ID, isFadeIn);

        foreach (var vfxHandlerSet in classAbilityVFXHandlers)
        {
            vfxHandlerSet.Fade(isFadeIn);
        }
    }
}
