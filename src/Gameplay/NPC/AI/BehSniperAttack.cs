/*
 * Runs a sniper attack as a looping five-step cycle: position and face the target, idle, lock on,
 * fire a limited number of volleys, idle again, then reposition. Each step ticks one action and
 * moves on once that action completes. Moves go through the local ChangeBehaviourStep, which
 * records the previous step and raises OnBehaviourStepChanged. The loop ends only through
 * IsCompleted: when the target is gone or HasOutlivedDuration is true. The step byte is sent ahead
 * of the five actions' state, in the same order on read.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;


namespace Gameplay.NPC.AI
{
	[Serializable]
	public partial class BehSniperAttack : BehAttack
	{
		/// <summary>
		/// Sent as a byte, so the member order must match on both ends.
		/// </summary>
		public enum SniperAttackStep : byte
		{
			Positioning,
			Warmup,
			LockingOn,
			Attacking,
			Cooldown
		}

		public Action<SniperAttackStep> OnBehaviourStepChanged;
		public SniperAttackStep _activeBehaviourStep;
		public SniperAttackStep _lastBehaviourStep;
		public ActMoveRotateTowards moveAndRotateToTargetAction;
		public ActLimitedVolleyAttack attackAction;
		public ActLockOn lockOnAction;
		public ActTimedIdle preIdleAction, postIdleAction;
		public float PreFireIdleTime;
		[SerializeField, FormerlySerializedAs("LockOnDuration")]
		public float initialLockOnDuration;
		[SerializeField]
		public float fireRateMovementsMultiplier;
		public float PostFireIdleTime;
		[FormerlySerializedAs("ProjectilesToFire")]
		public int VolleysToFire;
		public float LockOnDistance;
		public float MaxFleeDuration;
		public List<int> ProjectilesIndicesToFire;
		/// <summary>
		/// LockingOn reads the first bone shooter's muzzle alignment from this field. It starts
		/// null and is not assigned in this class.
		/// </summary>
		public NpcShooter shooter = null;

		public override OrbitObject Target => moveAndRotateToTargetAction.Target;

		/// <summary>
		/// Under Increase, each global level shortens the lock-on by a tenth of the multiplier;
		/// under Decrease, it lengthens it. Example: initial 3, level 5, multiplier 2 gives 2 and
		/// 4. Nothing here clamps the result.
		/// </summary>
		public float LockOnDuration
		{
			get
			{
				switch (FactionManager.instance.globalEffects.NPCProgressionType)
				{
					case ENPCProgressionType.Increase:
						return initialLockOnDuration - agent.GlobalLvl * (fireRateMovementsMultiplier * .1f);
					case ENPCProgressionType.Decrease:
						return initialLockOnDuration + agent.GlobalLvl * (fireRateMovementsMultiplier * .1f);
					case ENPCProgressionType.DoNotChange:
						return initialLockOnDuration;
					default:
						return initialLockOnDuration;
				}
			}
		}

		public SniperAttackStep ActiveBehaviourStep => _activeBehaviourStep;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			moveAndRotateToTargetAction = new ActMoveRotateTowards();
			moveAndRotateToTargetAction.Initialize(ai, null);
			// The volley count and projectile indices are read at Initialize, so inspector values
			// must be set first.
			attackAction = new ActLimitedVolleyAttack(VolleysToFire) { ProjectileIndicesToFire = ProjectilesIndicesToFire };
			attackAction.Initialize(ai, null);
			lockOnAction = new ActLockOn();
			lockOnAction.Initialize(ai, null);
			preIdleAction = new ActTimedIdle() { IdleTime = PreFireIdleTime };
			preIdleAction.Initialize(ai, null);
			postIdleAction = new ActTimedIdle() { IdleTime = PostFireIdleTime };
			postIdleAction.Initialize(ai, null);
		}

		public override void OnBehaviourStart()
		{
			// Every start returns the cycle to Positioning and raises the step event.
			_lastBehaviourStep = _activeBehaviourStep;
			_activeBehaviourStep = SniperAttackStep.Positioning;
			OnBehaviourStepChanged?.Invoke(_activeBehaviourStep);
			base.OnBehaviourStart();
		}

		public override void Tick()
		{
			switch (_activeBehaviourStep)
			{
				case SniperAttackStep.Positioning:
					{
						moveAndRotateToTargetAction.Tick();
						if (moveAndRotateToTargetAction.IsCompleted()) ChangeBehaviourStep(SniperAttackStep.Warmup);
						break;
					}
				case SniperAttackStep.Warmup:
					{
						preIdleAction.Tick();
						if (preIdleAction.IsCompleted()) ChangeBehaviourStep(SniperAttackStep.LockingOn);
						break;
					}
				case SniperAttackStep.LockingOn:
					{
						lockOnAction.Target = moveAndRotateToTargetAction.Target;
						// The muzzle-to-target agreement is refreshed before every lock-on tick.
						lockOnAction.pointFacingAgreement = shooter.boneShooters[0].MuzzleForwardDotTargetPosition;
						lockOnAction.Tick();

						if (lockOnAction.IsCompleted())
						{
							// The session and volley counter are refilled before each attack, so
							// every cycle fires VolleysToFire volleys.
							attackAction.ResetAttackSession();
							attackAction.ProjectilesToFire = VolleysToFire;
							ChangeBehaviourStep(SniperAttackStep.Attacking);
						}
						break;
					}
				case SniperAttackStep.Attacking:
					{
						// Keeps the attack aimed at the positioning target if that target has
						// changed.
						if (moveAndRotateToTargetAction.Target != attackAction.Target)
							attackAction.Target = moveAndRotateToTargetAction.Target;
						attackAction.Tick();

						if (attackAction.IsCompleted())
							ChangeBehaviourStep(SniperAttackStep.Cooldown);

						break;
					}
				case SniperAttackStep.Cooldown:
					{
						postIdleAction.Tick();
						if (postIdleAction.IsCompleted())
						{
							// The lock-on duration is recomputed each cycle, so a level change
							// applies to the next positioning step.
							moveAndRotateToTargetAction.idleAction.IdleTime = LockOnDuration;
							ChangeBehaviourStep(SniperAttackStep.Positioning);
						}
						break;
					}
			}

			void ChangeBehaviourStep(SniperAttackStep step)
			{
				_lastBehaviourStep = _activeBehaviourStep;
				_activeBehaviourStep = step;

				OnBehaviourStepChanged?.Invoke(step);
			}
		}

		public override bool IsCompleted()
		{
			return Target == null || HasOutlivedDuration();
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			OrbitObject target = command.data.target ?? ai.Target;

			if (target == null || !IsAttackCommand(command))
				return false;

			moveAndRotateToTargetAction.Target = target;
			// Positioning ends at LockOnDistance from the target, and the move action's idle
			// action then waits for LockOnDuration.
			moveAndRotateToTargetAction.arrivalDistance = LockOnDistance;
			moveAndRotateToTargetAction.idleAction.IdleTime = LockOnDuration;

			preIdleAction.IdleTime = PreFireIdleTime;

			attackAction.Target = target;
			// Only the counter is set here; LockingOn resets the session and counter again before
			// every attack.
			attackAction.ProjectilesToFire = VolleysToFire;

			postIdleAction.IdleTime = PostFireIdleTime;
			_lastBehaviourStep = _activeBehaviourStep;
			_activeBehaviourStep = SniperAttackStep.Positioning;
			OnBehaviourStepChanged?.Invoke(_activeBehaviourStep);

			return true;
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);

			stream.SendNext((byte)_activeBehaviourStep);

			moveAndRotateToTargetAction.WriteData(stream, info);
			attackAction.WriteData(stream, info);
			lockOnAction.WriteData(stream, info);
			preIdleAction.WriteData(stream, info);
			postIdleAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);

			// The step that was active before reading becomes the previous step. The event fires
			// before the actions' state is read.
			_lastBehaviourStep = _activeBehaviourStep;
			_activeBehaviourStep = (SniperAttackStep)(byte)stream.ReceiveNext();
			OnBehaviourStepChanged?.Invoke(_activeBehaviourStep);

			moveAndRotateToTargetAction.ReadData(stream, info);
			attackAction.ReadData(stream, info);
			lockOnAction.ReadData(stream, info);
			preIdleAction.ReadData(stream, info);
			postIdleAction.ReadData(stream, info);
		}
	}
}
