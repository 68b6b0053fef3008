/*
 * Keeps an NPC anchored near an object while it fights NPC ships that come close or attack it.
 * Each Tick can retarget the anchor at a nearby planet or asteroid. A pending attack is then
 * ticked ahead of anchoring, and that tick ends there. The behaviour never completes by itself.
 * Only the anchor and attack actions take part in network state, in that order on both write and
 * read.
 */
using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public class BehEscort : BaseBehaviour
	{
		public ActAnchorTarget anchorAction;
		public ActAttack attackAction;
		public ActScanForTargets scanAction;

		public float AnchorBubbleVerticalDistance;

		public override NPCState State => NPCState.Escort;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			anchorAction = new ActAnchorTarget();
			anchorAction.Initialize(ai, null);
			attackAction = new ActAttack();
			attackAction.Initialize(ai, null);
			scanAction = new ActScanForTargets();
			scanAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			// Only while a task is set and the agent is neither anchoring nor inside a planet
			// field, a nearby planet or asteroid replaces the escort target that
			// TryActivateBehaviour set.
			if (_ai.Task != null && ai.agent.IsActivelyAnchoring == false && ai.agent.IsInPlanetField == false)
			{
				// A planet is preferred over an asteroid. IsAnchoringResources records the choice:
				// false for a planet, true for an asteroid. The chosen object's mask is OR-ed into
				// the AI's sector mask, so earlier bits stay set.
				if (_ai.CostlyGetNearbyPlanet() != null)
				{
					anchorAction.Target = _ai.CostlyGetNearbyPlanet();
					ai.agent.IsAnchoringResources = false;
					ai.agent.ActiveAnchoringTarget = anchorAction.Target;
					_ai.SectorMask |= _ai.CostlyGetNearbyPlanet().GetMask();
				}
				else if (_ai.CostlyGetNearbyAsteroid() != null)
				{
					anchorAction.Target = _ai.CostlyGetNearbyAsteroid();
					ai.agent.IsAnchoringResources = true;
					ai.agent.ActiveAnchoringTarget = anchorAction.Target;
					_ai.SectorMask |= _ai.CostlyGetNearbyAsteroid().GetMask();
				}
			}

			// Once anchoring reports done, the attack target is cleared before the attack check
			// below runs.
			if (anchorAction.IsDone())
			{
				attackAction.Target = null;
			}

			// An unfinished attack takes the whole tick, so anchoring only advances when no attack
			// is pending.
			if (attackAction.IsDone() == false)
			{
				attackAction.Tick();
				return;
			}
			
			// Uses Unity's object-to-bool conversion, so a missing or destroyed anchor target is
			// skipped.
			if (anchorAction.Target && anchorAction.IsDone() == false)
			{
				anchorAction.Tick();
				return;
			}
		}

		public override bool IsCompleted()
		{
			return false;
		}
		
		public override bool TryActivateBehaviour(BaseCommand command)
		{
			// Only escort commands that name a target are accepted; any other command leaves the
			// behaviour unchosen.
			if(!(command is CommandEscort) || command.data.target == null)
				return false;
			
			anchorAction.Target = command.data.target;
			return true;
		}

		/// <summary>
		/// TargetNear signals may set an attack target but always return false. OnAttack returns
		/// true only when the attacker is accepted as the new attack target.
		/// </summary>
		public override bool HandleSignal(BaseSignal signal)
		{
			switch (signal.GetSignalID())
			{
				case ESignalID.TargetNear:
				{
					TrySetAsTarget((signal as TargetNearSignal).Target);
					break;
				}
				case ESignalID.OnAttack:
				{
					if(signal is OnAttackSignal attackSignal)
					{
						if (TrySetAsTarget(attackSignal.Attacker))
							return true;
					}
					break;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Rejects null or destroyed objects and anything that is not an NPC ship; the attack
		/// action's TrySetTarget makes the final decision.
		/// </summary>
		public bool TrySetAsTarget(OrbitObject target)
		{
			if (target == null
			    || target.IsDestroyed
			    || target.SpaceObject.ObjectType != ESpaceObjectType.NPCShip)
			{
				return false;
			}

			return attackAction.TrySetTarget(target);
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);

			anchorAction.WriteData(stream, info);
			attackAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);

			anchorAction.ReadData(stream, info);
			attackAction.ReadData(stream, info);
		}
	}
}
