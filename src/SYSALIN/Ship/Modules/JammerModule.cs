/*
 * Launches a jamming effect at a chosen position, using up the carryable in the carrier's first
 * socket and leaving a resource object there. ActivateModuleAbility sends the request to the
 * master client, which checks the cooldown and that the first socket is full. The master client
 * then invokes OnLaunched, which restarts the cooldown through the listener added in Start, spawns
 * a radial effect around the position, and instantiates the resource.
 */
using System;
using System.Linq;
using SYSALIN.Client.Player;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using Gameplay.Carryables;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace SYSALIN.Ship.Modules
{
    public class JammerModule : CellModule
    {
        public ModifiableFloat EffectRadius;
        public ModifiableFloat Cooldown;
        public EffectDistributor Effect;
        public UnityEvent OnLaunched;
        public float nextJammingTime;

        public float NextJammingTime
        {
            get => nextJammingTime;
            set
            {
                nextJammingTime = value;

            }
        }

        public override void Start()
        {
            base.Start();
            
            // Every OnLaunched invocation restarts the cooldown; for example, a launch at time 100
            // with a Cooldown of 30 blocks launches until 130.
            OnLaunched.AddListener(() =>
            {
                NextJammingTime = Time.time + Cooldown.value;
                Debug.Log($"Jammer cooldown started, can be launched in {Cooldown.value} seconds");
            });
        }

        public void ActivateModuleAbility(Vector3 position)
        {
            // Runs LaunchFromOwner only on the master client, so the cooldown kept there applies
            // to every player.
            PV.RPC(nameof(LaunchFromOwner), PhotonNetwork.MasterClient, position);
        }

        [PunRPC]
        public void LaunchFromOwner(Vector3 position)
        {
            if (Time.time < NextJammingTime)
            {
                Debug.Log($"Jammer cooldown, please wait {Mathf.Round(NextJammingTime - Time.time)}");
                return;
            }


            // No sockets, or an empty first socket, ends the call before the cooldown or the
            // effect.
            if (ParentPart.Carrier.CarryableSockets.Count == 0)
                return;
            var slot = ParentPart.Carrier.CarryableSockets[0];
            if (slot.IsFull == false)
                return;

            OnLaunched.Invoke();
            
            var source = GetComponentInParent<OrbitObject>();
            EffectFactory.SpawnEffect(Effect, source, new RadialTargeting { targettingPosition = position, radius = EffectRadius.value, sourceObject = source });
            
            var armament = slot.Carryable as Mineable;
            LegacyController computer = ParentPart.Carrier.Controller as LegacyController;

            var resource = Instantiate(computer.ResourcePrefab, position, Quaternion.identity);
            // Multiplies the prefab scale by the material mass divided by 1000, times the effect
            // radius; for example, mass 2000 and radius 3 give six times the scale.
            resource.transform.localScale *= (float)(resource.DataEntry._Material._Mass / 1000.0) * EffectRadius.value;
            // Each composition entry becomes a random value from 1 to 79, since Random.Range's
            // integer upper bound is exclusive; only the number of entries carries over.
            resource.Initialize(armament.Composition.Select(x => (ushort)Random.Range(1, 80)).ToArray());

            // The carryable is destroyed last, after its composition has been read.
            armament.Destroy(true);                
        }
    }
}
