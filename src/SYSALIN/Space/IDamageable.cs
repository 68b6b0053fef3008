using BufferedEvents.Impacts;
using SYSALIN.Client.Combat;
using SYSALIN.Ship.Repair;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.StructWrapping;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Space
{
	/// <summary>
	/// Base hit entry point; friendlyFire defaults to false.
	/// </summary>
	public interface IHitReceiver
	{
		Transform Transform { get; }
		GameObject GameObject { get; }
		void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false);

		/// <summary>
		/// The faction the receiver fights for: that of the orbit object it is part of, or
		/// neutral (0).
		/// </summary>
		int Faction
		{
			get
			{
				var owner = GameObject != null ? GameObject.GetComponentInParent<OrbitObject>() : null;
				return owner != null ? owner.Faction : Factions.NEUTRAL_ID;
			}
		}

		/// <summary>
		/// The hit description a weapon hands on for this receiver: its defence and itself as
		/// the target, with no weapon or damage filled in yet.
		/// </summary>
		Gameplay.CompositeWeapons.WeaponHitInfo DamageInterfaceProxy
		{
			get
			{
				var receiver = this as IDamageReceiver;
				return new Gameplay.CompositeWeapons.WeaponHitInfo(null, default, receiver != null ? receiver.DefenseType : default, receiver);
			}
		}
	}

	/// <summary>
	/// Extends hit handling with damage calculation, hit notification, healing and invulnerability.
	/// </summary>
	public partial interface IDamageReceiver : IHitReceiver, ISelfReferencingResourceAsset, IStatCollectionHolder, ITaggable
	{
		/// <summary>
		/// Reference to the damageable element that takes the damage for this receiver.
		/// </summary>
		IDamageable DamageableElement { get; }
		DefenseType DefenseType { get; }
		bool IsInvulnerable { get; }
		bool AmOwner { get; }
		Vector3 CentralPosition { get; }
		/// <summary>
		/// Takes the same arguments as ApplyHitDamage and returns the raw damage as a float.
		/// </summary>
		float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false);
		/// <summary>
		/// Tells the receiver about a hit on a target; IsMine defaults to false.
		/// </summary>
		void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool IsMine = false);
		/// <summary>
		/// The source is optional and defaults to null.
		/// </summary>
		void Heal(float healAmount, OrbitObject source = null);

		/// <summary>
		/// The transform hit points are given relative to: the receiver's own.
		/// </summary>
		Transform HitBoxRootTransform => Transform;

		/// <summary>
		/// The most hit points the receiver's damageable element can have; 0 without one.
		/// </summary>
		float MaxHealth => DamageableElement != null ? DamageableElement.MaxHitPointsValue : 0f;

		/// <summary>
		/// True while the receiver can still be hit: its damageable element is not destroyed and
		/// has hit points left, or, without one, its object still exists.
		/// </summary>
		bool IsAlive
		{
			get
			{
				var damageable = DamageableElement;
				if (damageable != null)
				{
					return !damageable.IsDestroyed && damageable.HitPoints > 0f;
				}
				return GameObject != null;
			}
		}
	}

	/// <summary>
	/// Adds hit points and destruction state to the damage receiver.
	/// </summary>
	public interface IDamageable : IDamageReceiver
	{
		float MaxHitPointsValue { get; }
		bool IsDestroyed { get; }
		int GetViewID();
		float HitPoints { get; }
		/// <summary>
		/// Settable, unlike HitPoints, so it can hold an estimate apart from the actual value.
		/// </summary>
		float EstimatedHitPoints { get; set; }
		/// <summary>
		/// Takes a damage amount directly, unlike ApplyHitDamage, which also takes a damage type
		/// and impact point.
		/// </summary>
		void ApplyRawDamage(float damageGiven, OrbitObject attacker);
	}
}
