/*
 * Plays a fabricator's tier upgrade visuals whenever the module force-sets its tier. Each upgrade
 * raises FabricationStarted. A coroutine then plays the tier's one-shot sound, holds the chamber
 * animator's IsUpgrading flag for 1.58 seconds and swaps which scarab tier object is active.
 * Finally it clears the flag and raises FabricationEnded.
 */
using System.Collections;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.Events;

public class FabricatorUpgradeVisualHandler : MonoBehaviour
{
    [SerializeField] public FabricatorModule fabricatorModule;

    [SerializeField] public GameObject chamberTier2;
    [SerializeField] public GameObject chamberTier3;
    [SerializeField] public GameObject scarabTier2;
    [SerializeField] public GameObject scarabTier3;
    [SerializeField] public Animator chamberAnimator;
    public const string CHAMBER_ISUPGRADING_PARAM = "IsUpgrading";

    public UnityEvent FabricationStarted;
    public UnityEvent FabricationEnded;

    public void Start()
    {
        fabricatorModule.OnFabricatorTierForceSet += FabricatorForceTierSet;
    }

    public void OnDestroy()
    {
        fabricatorModule.OnFabricatorTierForceSet -= FabricatorForceTierSet;
    }

    public void FabricatorForceTierSet(int tier)
    {
        FabricatorUpgradeStarted(tier);
    }

    public void FabricatorUpgradeStarted(int tierLevel)
    {
        FabricationStarted.Invoke();
        StartCoroutine(UpgradeGraphics(tierLevel));
    }
    public void FabricatorUpgradeEnded(int tierLevel)
    {
        
    }

    /// <summary>
    /// Tier value 1 shows the tier-2 scarab and 2 shows the tier-3 one; any other value skips the
    /// wait and goes straight to clearing the flag and raising FabricationEnded.
    /// </summary>
    public IEnumerator UpgradeGraphics(int tierLevel)
    {
        // toggle on animation trigger

        switch (tierLevel)
        {
            case 1:
                INT_Fabrication_ActivateTier2.Instance.TryPlayOneShot(transform.position, null);
                chamberAnimator.SetBool(CHAMBER_ISUPGRADING_PARAM, true);

                // Wait for upgrade animation to finish
                
                yield return new WaitForSeconds(1.58f);

                // toggle on tier 2 object
                scarabTier2.SetActive(true);
                // The other tier's object is hidden so only one scarab is active.
                scarabTier3.SetActive(false);
                break;
            case 2:
                // switch animator to tier 3 state
                INT_Fabrication_ActivateTier3.Instance.TryPlayOneShot(transform.position, null);
                chamberAnimator.SetBool(CHAMBER_ISUPGRADING_PARAM, true);
                yield return new WaitForSeconds(1.58f);

                // toggle on tier 3 object
                scarabTier2.SetActive(false);
                scarabTier3.SetActive(true);
                break;
        }
        

        // Reached after either case or neither, clearing the flag set above.
        chamberAnimator.SetBool(CHAMBER_ISUPGRADING_PARAM, false);
        FabricationEnded.Invoke();
        yield return null;
    }
}
