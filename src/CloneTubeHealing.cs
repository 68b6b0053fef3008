using System;
using System.Linq;
using System.Runtime.CompilerServices;
using DG.Tweening;
using FMODUnity;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Objects.ItemAssist;
using Photon.Pun;
using UI;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.Shared.StateSystem;
using UnityEngine.Rendering;
using Opsive.UltimateCharacterController.Traits;
using Opsive.Shared.Inventory;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.Demo;
using Opsive.UltimateCharacterController.Events;
using SYSALIN.Ship.Modules;
using Gameplay.SpacePlatforms;
using ResourceAssets;
using Opsive.UltimateCharacterController.ThirdPersonController.Character;
using Opsive.Shared.Camera;
using Opsive.UltimateCharacterController.Utility;
using SYSALIN.Game.Player;

public class CloneTubeHealing : CloneTubeState
{
    public const float TIME_DELAY_BEFORE_HEAL = 3f;

    public float _onEnterDelayTimeStamp;

    public bool _healingFxTriggered;

    public int _lastBiomassAmount;

    public float _stepTimer;

    public Opsive.UltimateCharacterController.Traits.Attribute healthAttribute;
    public int _totalBiomassConsumed = 0;

    public bool wasHealingWithBiomass = false;

    public override bool OpenDoor {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnEnter(CloneTube cloneTube) {
        base.OnEnter(cloneTube);
        _healingFxTriggered = false;
        _onEnterDelayTimeStamp = Time.time;
        _lastBiomassAmount = CloneTube.CloneTubeModule._biomassAmount;
        _stepTimer = CloneTube.CloneTubeModule.BaseHealSpeed;
        CloneTube.SetDoorState(false);
        if (CloneTube.photonView.IsMine) {
            var occupant = CloneTube.GetOccupant();
            if (occupant is not null) {
                SYSALIN.Game.Player.Player player = occupant.GetComponent<SYSALIN.Game.Player.Player>();
                if (player is not null) {
                    player.CachedComponents.Get<CachedFacesAdaptation>().Apply(occupant.GetComponent<CachedHealthReference>().Health.CurrentHealth);
                }
                AssignHealthAttribute(occupant.GetAttributeReference().GetAttribute<Opsive.UltimateCharacterController.Traits.Attribute>(CharacterAttributes.DEFAULT_HEALTH_NAME));
            }
        }
        Debug.Log($"{CloneTube.name}: Healing state entered");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnUpdate() {
        if (CloneTube.photonView.IsMine) {
            if (CloneTube.ValidateCanEnter()) {
                CloneTube.ChangeState(CloneTube.StateOpenAvailable);
                Debug.Log($"{CloneTube.name}: Healing interrupted");
                return;
            }

            if (RemainingBiomass() <= 0) {
                Debug.Log($"{CloneTube.name}: BiomassDepletion triggered");
                Debug.Log($"{CloneTube.name}: Total biomass consumed this session: {_totalBiomassConsumed}");
                CloneTube.photonView.RPC(nameof(CloneTube.InvokeEventByType), RpcTarget.All, CloneTube.FxEvents.BiomassDepletion);
            }
            HealStep();
            UpdateClonetubeBoostMessage(RemainingBiomass() > 0);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnExit() {
        if (CloneTube.photonView.IsMine) {
            if (RemainingBiomass() <= 0) {
                var occupant = CloneTube.GetOccupant();
                if (occupant is not null) {
                    var loadoutAdapter = occupant.CachedComponents.Get<CachedLoadoutAdapter>();
                    if (loadoutAdapter is not null) {
                        ResourceManager.Instance.StartCoroutine(loadoutAdapter.LaunchPage());
                    }
                }
            } else {
                var occupant = CloneTube.GetOccupant();
                if (occupant is not null) {
                    var player = occupant.GetComponent<MPUniverseUnit>();
                    if (player is not null) {
                        occupant.PlayerState.AwardHealedIntegrity(100f);
                        occupant.PlayerState.AwardHealingsCompleted();
                        CLib.ApplyEffectsSmall(player.transform);
                    }
                }
                CloneTube.ChangeState(CloneTube.StateOpenAvailable);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HealStep() {
        float delta = Time.deltaTime;
        var occupant = CloneTube.GetOccupant();
        if (occupant is null) {
            return;
        }
        if (!healthAttribute.IsFull) {
            for (_stepTimer -= delta; _stepTimer <= 0f; _stepTimer += CloneTube.CloneTubeModule.BaseHealSpeed) {
                if (RemainingBiomass() <= 0) {
                    _stepTimer = CloneTube.CloneTubeModule.BaseHealSpeed;
                    break;
                }
                if (CloneTube.ValidateCanEnter()) {
                    break;
                }
                CloneTube.HealPlayer(occupant, (float)Math.Ceiling(CloneTube.CloneTubeModule.HealingSpeedPerSecond));
                if (occupant.GeosLocal.Count >= 1) {
                    foreach (var geo in occupant.GeosLocal) {
                        geo.SetHealth(Mathf.Clamp(geo.CurrentHealth + 17f, 0f, geo.CachedPawnHealth.CurrentHealthData.MaxHealth.Value));
                        geo.EvaluateBreaching();
                    }
                }
                DeductBiomass((int)Math.Ceiling(CloneTube.CloneTubeModule.HealingSpeedPerTick));
#if !MAKE_NUTRIENT_BOOST_TIME_BASED
                var wallet = CloneTube.GetOccupant().PlayerState.ServerWallet;
                wallet.Credits -= (int)Mathf.Ceil(CloneTube.CloneTubeModule.HealingSpeedPerTick);
                wallet.Unclaimed = wallet.Credits;
#endif
            }
        }

        if (healthAttribute.IsFull) {
          Debug.LogWarning("Player attribute healthAttribute.IsFull");

            if (RemainingBiomass() > 0) {
                if (CloneTube.photonView.IsMine) {
                    if (occupant is not null) {
                        foreach (var geo in occupant.GeosLocal) {
                                Debug.LogWarning($"Geo || {geo} || is tying to be healed");
                                Debug.LogWarning($"geo.CurrentHealth || {geo.CurrentHealth} || max={geo.CachedPawnHealth.CurrentHealthData.MaxHealth}");
                                geo.SetHealth(Mathf.Clamp(geo.CurrentHealth + 17f, 0f, geo.CachedPawnHealth.CurrentHealthData.MaxHealth.Value));
                                geo.EvaluateBreaching();
                        }
                    }
                }
                
#if !MAKE_NUTRIENT_BOOST_TIME_BASED
                var wallet = CloneTube.GetOccupant().PlayerState.ServerWallet;
                wallet.Credits -= (int)Mathf.Ceil(CloneTube.CloneTubeModule.HealingSpeedPerTick);
                wallet.Unclaimed = wallet.Credits;
#endif

                CloneTube.ChangeState(CloneTube.StateOpenAvailable);
            }
            else {
                CloneTube.ChangeState(CloneTube.CloneTubeHatchStates[0]);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateClonetubeBoostMessage(bool isHealingWithBiomass) {
        if (!CloneTube.OccupantIsLocal()) {
            return;
        }

        if (wasHealingWithBiomass && !isHealingWithBiomass) {
            UIManager.ShowWarningMessage("BiomassDepleted");
        }
        wasHealingWithBiomass = isHealingWithBiomass;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AssignHealthAttribute(Opsive.UltimateCharacterController.Traits.Attribute health) {
        healthAttribute = health;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int RemainingBiomass() {
        return CloneTube.CloneTubeModule._biomassAmount;
    }

    /// <summary>
    /// Must only be called for local module.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeductBiomass(int amount) {
        CloneTube.CloneTubeModule._biomassAmount -= amount;
        _totalBiomassConsumed += amount;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float CurrentHealth() {
        SYSALIN.Game.Player.Player occupant = CloneTube?.GetOccupant();
        if (occupant is null) {
            return 0f;
        }
        return occupant.GeosLocal.Aggregate(0f, (current, geo) => current + geo.CurrentHealth);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float MaxHealthValue() {
        SYSALIN.Game.Player.Player occupant = CloneTube?.GetOccupant();
        if (occupant is null) {
            return 0f;
        }
        return occupant.GeosLocal.Aggregate(0f, (current, geo) => current + geo.CachedPawnHealth.CurrentHealthData.MaxHealth.Value);
    }
}
