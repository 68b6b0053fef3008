/*
 * Builds a craft's shield segments in Awake by cloning the four direction refs under this
 * transform. Each clone that carries a ShieldDamagable is registered: the owning ship is copied
 * in, the shield is listed and ShieldAdded is raised.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Object;
using SYSALIN.Space;
using Gameplay.Damage;
using Opsive.UltimateCharacterController.Objects;
using ResourceAssets;
using Sirenix.OdinInspector;
using UnityEngine;
using Action = System.Action;
using Object = UnityEngine.Object;

namespace SYSALIN.Ship.Shield {
	public partial class ShieldSystem : MonoBehaviour, ISpacecraftSystem {
		private Action<ShieldDamagable> _shieldAdded;
		
		[SerializeField] public CloneStarObjectRef frontShieldRef;
		[SerializeField] public CloneStarObjectRef rightShieldRef;
		[SerializeField] public CloneStarObjectRef rearShieldRef;
		[SerializeField] public CloneStarObjectRef leftShieldRef;
		
		public readonly List<ShieldDamagable> _shields = new();
		public SpaceCraft _spaceCraft;
		
		public event Action<ShieldDamagable> ShieldAdded {
			add => _shieldAdded += value;
			remove => _shieldAdded -= value;
		}

		public List<ShieldDamagable> Shields => _shields;

		public void Awake() {
			CreateShieldSegments(frontShieldRef);
			CreateShieldSegments(rightShieldRef);
			CreateShieldSegments(rearShieldRef);
			CreateShieldSegments(leftShieldRef);
		}

		public void CreateShieldSegments(CloneStarObjectRef shieldRef) {
			if( !shieldRef.CloneNow(transform).TryGetComponent(out ShieldDamagable shield) ) {
				return;
			}

			AddShield(shield);
		}

		public void AddShield(ShieldDamagable shield) {
			// The cast gives null when the craft is not a PlayerControlledShip, and the value is
			// whatever _spaceCraft holds at the moment the shield is added.
			shield._spaceCraftOwner = _spaceCraft as PlayerControlledShip;
			_shields.Add(shield);
			_shieldAdded?.Invoke(shield);
		}

		/// <summary>
		/// Returns the first shield in add order with that direction, or null if none matches.
		/// </summary>
		public ShieldDamagable GetShieldSegment(ShieldDirection shieldDirection) {
			foreach( var shield in _shields ) {
				if( shield.direction == shieldDirection ) {
					return shield;
				}
			}
			return null;
		}

		public void DisableAllShields() {
			// Turns off the component of every shield in the ShieldSystem that the craft's Info
			// returns, which runs each active shield's OnDisable and drops its default modifiers.
			_spaceCraft.Info.GetSystem<ShieldSystem>().Shields.ForEach(shield => shield.enabled = false);
		}
	}
}
