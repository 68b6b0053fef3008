/*
 * Each frame eases the player ship's SignatureLevel toward a target built from the ship platform's
 * speed, run through MovementSignature, plus any active signature modifiers. While the object
 * registered under "a2" is within scan-sweep range of the player ship, or was within the last
 * second, the target is held at the current level, so the signature stops changing. Nothing
 * changes while silent mode is Active or when there is no engine. Every silent-mode change
 * discards all modifiers, and timed modifiers count down and expire inside Update.
 */
using System.Collections.Generic;
using Client;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Ship.Scanning
{
    public class SignatureComponent : MonoBehaviour
    {
        /// <summary>
        /// The maximum signature size of a ship.
        /// </summary>
        public const float MAX_SIGNATURE_SIZE = 5000;

        /// <summary>
        /// How quickly the ship signature changes.
        /// </summary>
        public const float SIGNATURE_CHANGE_SPEED = 0.5f;
        
        public const float MIN_CHANGE_SPEED = 8f;

        /// <summary>
        /// Evaluated on 0–1, which is the squared speed over the squared maxSpeed; its output
        /// scales MAX_SIGNATURE_SIZE.
        /// </summary>
        public AnimationCurve MovementSignature;
        public float SilentModeMultiplier;
        public MovingSpacePlatform shipPlatform;
        public Gameplay.Ship.ShipEngine engine;
        
        public readonly List<SignatureModifier> _signatureModifiers = new();
        
        /// <summary>
        /// Starting Active keeps Update from changing the signature until a silent-mode event
        /// reports another state.
        /// </summary>
        public SilentModeState silentMode = SilentModeState.Active;
        public float maxSpeed = 45;

        /// <summary>
        /// Gets the player ship.
        /// </summary>
        public static PlayerControlledShip PlayerShip
        {
            get
            {
                var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
                // The object under "a1" is looked up afresh on each access and cast to
                // PlayerControlledShip.
                return (PlayerControlledShip)localScene.mainContext.spaceObjectManifest.TryGetSpaceObject("a1");
            }
        }

        public List<SignatureModifier> SignatureModifiers => _signatureModifiers;
        
        public SignatureModifier AddSignatureModifier(float amount, float? timeToLive = null, string description = null)
        {
            // Zero or negative amounts are logged but still added.
            if (amount <= 0)
            {
                Debug.LogError("Attempted to add a signature modifier with a negative amount. Make sure you are using the correct values.");
            }
            
            var modifier = new SignatureModifier() {
                Amount = amount,
                TimeToLive = timeToLive,
                DisplayDescription = description
            };
            // The returned instance is the handle for RemoveSignatureModifier; a null timeToLive
            // keeps it until it is removed or silent mode changes.
            _signatureModifiers.Add(modifier);
            
            return modifier;
        }

        public void Start()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            
            // Passing this as the owner lets OnDestroy unsubscribe the same handler.
            localScene.mainContext.viewEventBus.SubscribeProducer<SilentModeState>("SfxBus.OnSilentModeChanged", this, SilentModeChange);
        }

        public void SilentModeChange(SilentModeState obj)
        {
            silentMode = obj;
            var modifiers = _signatureModifiers;
            
            // Every modifier is dropped on any silent-mode change, iterating backwards so removals
            // keep indices valid.
            for (int i = modifiers.Count-1; i >= 0; i--)
            {
                RemoveSignatureModifier(modifiers[i]);
            }
        }

        public void Update()
        {
            // stays visible for 1 second after each speed check
            // as a result of being in the scan range.
            
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            
            var playerShipSource = localScene.mainContext.spaceObjectManifest.TryGetSpaceObject("a1").gameObject.GetComponent<OrbitObject>();
            var mySource = localScene.mainContext.spaceObjectManifest.TryGetSpaceObject("a2").gameObject.GetComponent<OrbitObject>();

            float distanceFromPlayerShip = (mySource.Position - playerShipSource.Position).sqrMagnitude;
            // Compared squared against the player ship's scan-sweep range.
            bool isInScanSweepRange = distanceFromPlayerShip <= PlayerShip._config.scanSweepRange * PlayerShip._config.scanSweepRange;
            
            if (isInScanSweepRange)
            {
                // The one-second latch is refreshed on the player ship's ScanComponent, so it
                // holds for a second after the object leaves range.
                PlayerShip.ScanComponent.nextScanSweepTime = Time.time + 1f;
            }

            if (Time.time < PlayerShip.ScanComponent.nextScanSweepTime)
            {
                isInScanSweepRange = true;
            }
            
            // The latch above is still updated when this returns early.
            if (silentMode == SilentModeState.Active
                || engine == null)
            {
                return;
            }
            
            var platform = shipPlatform;

            if (platform == null)
            {
                return;
            }

            var velocity = platform.Velocity;
            var speedSquared = velocity.sqrMagnitude;
            // Uses squared speeds, so with maxSpeed 45 a speed of 22.5 gives 506.25 / 2025 = 0.25,
            // and any speed above 45 clamps to 1.
            var scaledSpeed = Mathf.Clamp01(speedSquared / (maxSpeed * maxSpeed));

            var mod = MovementSignature.Evaluate(scaledSpeed);
            var movementSignatureAmount = MAX_SIGNATURE_SIZE * mod;

            // Expired modifiers are removed before summing, so one that runs out this frame adds
            // nothing.
            UpdateSignatureModifierTimeToLive();
            movementSignatureAmount += GetAllSignatureModifierAmounts();
            
            if (movementSignatureAmount <= 0)
            {
                // A non-positive total falls back to 5% of the maximum, which is 250.
                movementSignatureAmount = MAX_SIGNATURE_SIZE * .05f;
            }

            // In range, the target equals the current level, so the Lerp leaves it where it is.
            // Out of range, the level moves 0.5 × deltaTime of the gap per frame, about 0.8% at 60
            // frames per second.
            float targetSignature = isInScanSweepRange ? PlayerShip.SignatureLevel : movementSignatureAmount;
            
            // Gradually adjust the signature level to the target
            PlayerShip.SignatureLevel = Mathf.Lerp(
                PlayerShip.SignatureLevel, 
                targetSignature, 
                Time.deltaTime * SIGNATURE_CHANGE_SPEED
            );
        }

        public void RemoveSignatureModifier(SignatureModifier modifier)
        {
            var modifiers = _signatureModifiers;

            // Removes every occurrence of the given instance, walking backwards so RemoveAt does
            // not skip entries.
            for (int i = modifiers.Count-1; i >= 0; i--)
            {
                if (modifiers[i] != modifier)
                {
                    continue;
                }
            
                modifiers.RemoveAt(i);
            }
        }
        
        public float GetAllSignatureModifierAmounts()
        {
            var modifiers = _signatureModifiers;

            float sum = 0;
            
            // Amounts are summed as they stand, so order does not matter.
            for (int i = modifiers.Count-1; i >= 0; i--)
            {
                sum += modifiers[i].Amount;
            }
            
            return sum;
        }
        
        // Updates the TimeToLive of SignatureModifiers.
        public void UpdateSignatureModifierTimeToLive()
        {
            var modifiers = _signatureModifiers;
            var delta = Time.deltaTime;
            
            for (int i = modifiers.Count-1; i >= 0; i--)
            {
                var modifier = modifiers[i];
                
                if (modifier.TimeToLive == null)
                {
                    continue;
                }

                // Each frame subtracts the elapsed time; for example, a 2-second modifier at 0.5 s
                // per frame is removed on the fourth frame, when it reaches 0.
                var ttl = modifier.TimeToLive.Value - delta;
                
                modifier.TimeToLive = ttl;

                if (ttl <= 0)
                {
                    modifiers.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns maxSpeed along the z axis.
        /// </summary>
        public Vector3 MaxSpeed()
        {
            return new Vector3(0, 0, maxSpeed);
        }

        public void OnDestroy()
        {
            var localScene = NetworkManager.LocalSceneRegistry.Get<GameSessionScene>();
            // Matches the subscription made in Start.
            localScene.mainContext.viewEventBus.Unsubscribe("SfxBus.OnSilentModeChanged", this, SilentModeChange);
        }
    }
}
