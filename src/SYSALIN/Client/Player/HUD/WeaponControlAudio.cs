/*
 * Holds FMOD StudioEventEmitter references for hit feedback. They cover normal, critical, weak and
 * pierce hits, destroyed targets and destroyed projectile targets, and hull or shield hits, each
 * split into kinetic and energy variants. Alongside a HUD_WeaponControlScreen reference, it stores
 * one DamageType and one DefenseType chosen in the inspector.
 */
using Gameplay.Damage;
using SYSALIN.Client.Combat;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
	public class WeaponControlAudio : MonoBehaviour
	{
		[Header("Refs")]
		[SerializeField]
		public HUD_WeaponControlScreen controller;

		[Header("Audio")]
		[SerializeField]
		public StudioEventEmitter normalHitAudio;

		[SerializeField]
		public StudioEventEmitter critHitAudio;

		[SerializeField]
		public StudioEventEmitter weakHitAudio;

		[SerializeField]
		public StudioEventEmitter pierceHitAudio;

		[SerializeField]
		public StudioEventEmitter destroyedTargetEmitter;

		[SerializeField]
		public StudioEventEmitter destroyedProjectileTargetEmitter;

		[SerializeField]
		public StudioEventEmitter hitHullKinetic;

		[SerializeField]
		public StudioEventEmitter hitHullEnergy;

		[SerializeField]
		public StudioEventEmitter hitShieldKinetic;

		[SerializeField]
		public StudioEventEmitter hitShieldEnergy;

		/// <summary>
		/// This DamageType and the DefenseType below are set in the inspector, not computed.
		/// </summary>
		[Header("DamageType")]
		[SerializeField]
		public DamageType damageTypeEnergy;

		[Header("DefenseType")]
		[SerializeField]
		public DefenseType defenseTypeShield;
	}
}
