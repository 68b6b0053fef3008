/*
 * Lets turrets on a composite space platform pull their attackers into the conflict system, but
 * only on the Photon master client. On the master, Start subscribes to node additions and to the
 * damage event, and registers any LayerNPCBehavior found among the node objects; other clients
 * disable the component. Registration with Photon happens in OnEnable and is undone only in
 * OnDestroy, so a disabled client still receives OnMasterClientSwitched and can take over.
 * Handlers are removed before they are added again, so a switch never leaves duplicate
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Core;
using SYSALIN.Network;
using SYSALIN.Object;
using SYSALIN.Profile;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using System.Reflection;
using Random = UnityEngine.Random;

namespace Gameplay.Defects
{
	public partial class SpacePlatformDefectDamageController : DefectDamageController, IInRoomCallbacks
	{
		[SerializeField]
		public CompositeSpacePlatform compositeSpacePlatform;

		[Obfuscation(Exclude = true)]
		public void Start()
		{
			// Only the master client wires up node and damage events; every other client disables
			// the component and subscribes only if it later becomes master.
			if (CachedNetworking.IsMasterClient)
			{
				compositeSpacePlatform.OnNodeAdded += OnNodeAdded;
				TryRegisterTurrets(compositeSpacePlatform.Nodes.Values);
				OnAttackerUpdated += OnTurretDamageReceived;
				return;
			}

			enabled = false;
		}

		[Obfuscation(Exclude = true)]
		public void OnEnable()
		{
			// This runs before Start, so even a client that Start later disables stays registered
			// for room callbacks.
			PhotonNetwork.AddCallbackTarget(this);
		}

		[Obfuscation(Exclude = true)]
		public void OnDisable()
		{
		}

		[Obfuscation(Exclude = true)]
		public override void OnDestroy()
		{
			if (compositeSpacePlatform != null)
			{
				compositeSpacePlatform.OnNodeAdded -= OnNodeAdded;
			}

			// Removal happens whether or not this client subscribed; removing a handler that is
			// not attached has no effect.
			OnAttackerUpdated -= OnTurretDamageReceived;
			PhotonNetwork.RemoveCallbackTarget(this);
			base.OnDestroy();
		}

		[Obfuscation(Exclude = true)]
		public void OnNodeAdded(CompositeSpacePlatformNode compositeSpacePlatformNode)
		{
			TryRegisterTurrets(compositeSpacePlatformNode.Node.Objects);
		}

		[Obfuscation(Exclude = true)]
		public void TryRegisterTurrets(IEnumerable<OrbitObject> sharedAggroComponents)
		{
			foreach (var potentialSharedAggroObject in sharedAggroComponents)
			{
				var layerNPCBehavior = potentialSharedAggroObject.GetComponent<LayerNPCBehavior>();

				if (layerNPCBehavior == null)
				{
					continue;
				}

				// Entries are keyed by NPC controller, and TryAdd ignores a controller that is
				// already registered, so rescanning all nodes after a master switch adds no
				// duplicates.
				turretControllers.TryAdd(layerNPCBehavior.npcController, layerNPCBehavior);
			}
		}

		[Obfuscation(Exclude = true)]
		public void OnTurretDamageReceived(float damage, OrbitObject attacker)
		{
			// Attackers already on the player side and TimedDespawnPainObject instances are
			// ignored; any other attacker is added as an enemy of the player side with a
			// countdown.
			if (attacker.ConflictSide != ConflictSide.Player && attacker is not TimedDespawnPainObject)
			{
				ConflictManager.Instance.AddAttacker(attacker, ConflictSide.Player, generateCountdown: true);
			}
		}

		[Obfuscation(Exclude = true)]
		public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
		{
			// After a master switch only the new master keeps its event subscriptions and acts.
			bool isMaster = newMasterClient != null && newMasterClient.IsLocal;
			if (compositeSpacePlatform != null)
			{
				compositeSpacePlatform.OnNodeAdded -= OnNodeAdded;
			}

			OnAttackerUpdated -= OnTurretDamageReceived;
			if (isMaster && compositeSpacePlatform != null)
			{
				compositeSpacePlatform.OnNodeAdded += OnNodeAdded;
				TryRegisterTurrets(compositeSpacePlatform.Nodes.Values);
				OnAttackerUpdated += OnTurretDamageReceived;
			}

			enabled = isMaster;
		}

		[Obfuscation(Exclude = true)]
		public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
		{
		}

		[Obfuscation(Exclude = true)]
		public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
		{
		}

		[Obfuscation(Exclude = true)]
		public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
		{
		}

		[Obfuscation(Exclude = true)]
		public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer,
			ExitGames.Client.Photon.Hashtable changedProps)
		{
		}
	}
}
