/*
 * Plays the player ship's death sequence. Once a player ship is instantiated, its death-initiated
 * event and the global player-ship-death event each start the sequence. The coroutine shows the
 * HUD effect and runs any finisher sequence in the scene, then waits and switches off every
 * shield. It then moves the client player's view to the death camera with the explosion layers
 * culled, schedules the ship renderers to hide and triggers the HUD crash animation. After further
 * waits it calls SequenceFinished. ResetMainCameraLayers restores the mask saved when the death
 * cam was switched to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using FMODUnity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.UI;

using SYSALIN.Network;
using ResourceAssets;

using SYSALIN.Client.UI;
using SYSALIN.Space;
using UnityEngine.SceneManagement;
using SYSALIN.Game;
using SYSALIN.Ship.Hull;

public partial class PlayerShipDeathSequence : MonoBehaviour
{
    [SerializeField] public GameObject obj_HudVFX;
    [SerializeField] public Animator hudVFX_animator;
    public int IMPULSE_ID = "ImpulseEngineShutdown".GetStableHashCode();
    [Header("Death Timings")]
    public float startExplodeDelay;
    public float startStageTwoDelay;
    public float startStageThreeDelay;
    public float disableRenderersDelay;
    public float actualDeathDelay;
    public AutoUnsubscribeCollection _autoUnsubscribe;
    public GameObject camRotationPivot;
    public CinemachineVirtualCamera virtualDeathCam;
    public LayerMask onExplosionLayers;

    public GameObject deathParticlesStageOne;
    public GameObject deathParticlesStageTwo;
    public GameObject deathParticlesStageThree;
    public LayerMask _originalLayers;
    public CinemachineExtensionLayerMask _cullingMaskExtension;


    public void Awake()
    {
        _autoUnsubscribe = new AutoUnsubscribeCollection();
        // Handlers added inside the instantiate callback go into the same collection, so they are
        // also cleared on destroy.
        _autoUnsubscribe
            .Subscribe(GameEvents.OnFootstepSounds.On(true))
            .Subscribe(
                PhotonEvents
                .INSTANTIATE_PLAYER_SHIP
                .AddListener(player => _autoUnsubscribe
                    .Subscribe(player.OnDeathInitiated.Do(OnPlayerShipDeathInitiated))
                    .Subscribe(player.OnDeathInitiated.Do(OnPlayerShipDeathInitiated))
                    .Subscribe(GameEvents.OnPlayerShipDeath.Do(OnPlayerShipDeathInitiated))
                ));
    }

    public void OnDestroy()
    {
        _autoUnsubscribe.ClearSubscriptions();
    }

    /// <summary>
    /// Subscribes the same handlers again and pushes a local danger hull alert lasting 10 to the
    /// alert UI.
    /// </summary>
    public void Test()
    {
        _autoUnsubscribe.Subscribe(PhotonEvents
            .INSTANTIATE_PLAYER_SHIP
            .AddListener(player => _autoUnsubscribe
                .Subscribe(player.OnDeathInitiated.Do(OnPlayerShipDeathInitiated))
                .Subscribe(player.OnDeathInitiated.Do(OnPlayerShipDeathInitiated))
                .Subscribe(GameEvents.OnPlayerShipDeath.Do(OnPlayerShipDeathInitiated))));

        var Alert = new HullHitAlert()
        .SetAlertDuration(10)
        .SetLocalAlert(true)
        .SetBaseVisualLevel(HullHitAlert.VisualLevel.Danger)
        .SetFlashyHudAlert(GlobalAssetReferences.Instance.FlashyDamagedHudAlert);
        AlertManagerUi.Instance.AddAlert(Alert);
    }

    public void ResetMainCameraLayers()
    {
        Camera mainCamera = Camera.main;
        // _originalLayers is stored only in SwitchToDeathCam; before that call this field keeps
        // whatever value it already held.
        mainCamera.cullingMask = _originalLayers;
    }

    public void OnPlayerShipDeathInitiated()
    {
        StartDeathSequence();
    }

    public void StartDeathSequence()
    {
        DissolveObjectsController.Instance.ResetAllObjects();
        StartCoroutine(DeathRoutine());
    }

    public IEnumerator DeathRoutine()
    {
        obj_HudVFX.SetActive(true);

        FinisherDeathSequence finisher = GameObject.FindObjectOfType<FinisherDeathSequence>();
        if (finisher != null)
        {
            // Yielding the finisher makes this coroutine wait on it before the explode delay
            // starts.
            yield return finisher.StartFinisherDeathSequence();
        }

        yield return new WaitForSeconds(startExplodeDelay);

        DisableShipShields();

        // Only the client player's camera moves to the death cam, so only that path saves
        // _originalLayers.
        if (PlayerSingleton.Instance.PlayerIsClient())
        {
            SwitchToDeathCam();
        }

        DisableShipRenderers();

        hudVFX_animator.SetTrigger("Crash");

        // The waits add up: after any finisher, the sequence ends startExplodeDelay +
        // startStageTwoDelay + startStageThreeDelay + actualDeathDelay seconds later, e.g. 1 + 2 +
        // 2 + 3 = 8 s.
        yield return new WaitForSeconds(startStageTwoDelay);

        yield return new WaitForSeconds(startStageThreeDelay);

        yield return new WaitForSeconds(actualDeathDelay);
        SequenceFinished();
    }

    public void DisableShipShields()
    {
        // Nothing happens when no shield array exists; otherwise each shield is switched off.
        if (SYSALIN.Ship.Modules.ShieldModuleCell.Shields == null) return;

        for (int i = 0; i < SYSALIN.Ship.Modules.ShieldModuleCell.Shields.Length; i++)
        {
            SYSALIN.Ship.Modules.ShieldModuleCell.Shields[i].SetActiveShield(false);
        }
    }

    public void SwitchToDeathCam()
    {
        camRotationPivot.transform.position = transform.position;
        // The high priority makes the death cam outrank the other Cinemachine virtual cameras.
        virtualDeathCam.Priority = 50000;
        _cullingMaskExtension = virtualDeathCam.GetComponent<CinemachineExtensionLayerMask>();
        Camera mainCamera = Camera.main;
        _originalLayers = _cullingMaskExtension.cullingMask;
        // Saves the extension's mask and shows that mask without the explosion layers: mask 0b1111
        // with explosion layers 0b0100 gives 0b1011.
        mainCamera.cullingMask = _cullingMaskExtension.cullingMask & (~onExplosionLayers);
    }

    public void DisableShipRenderers()
    {
        // The delay runs on a DOTween call, not on this coroutine, and turns off the ship's
        // renderers when it fires, leaving the GameObject active.
        DOVirtual.DelayedCall(disableRenderersDelay, () =>
        {
            foreach (Renderer shipRenderer in GetComponentsInChildren<Renderer>())
            {
                shipRenderer.enabled = false;
            }
        });
    }
}
