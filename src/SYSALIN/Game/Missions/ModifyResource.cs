using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Gameplay.Factory;
using UnityEngine;

#pragma warning disable 649

namespace SYSALIN.Game.Missions
{
	/// <summary>
	/// Completes on a resource change in the configured direction, optionally past thresholds.
	/// </summary>
	[Serializable]
	public class ModifyResource : MissionBehaviour
	{
		[SerializeField]
		public ResourceType resourceType;
		
		[SerializeField]
		public ChangeDirection changeDirection;
		
		[SerializeField]
		[Client.Utils.EnumFlags]
		public Thresholds useThresholds;
		 
		[SerializeField]
		public int upperThreshold;
		
		[SerializeField]
		public int lowerThreshold;

		/// <summary>
		/// -1 means no reading yet, so with direction Up the first change always passes the
		/// direction check.
		/// </summary>
		public float _previousResourceCount = -1.0f;
		public FabricatorModule _factoryModule;
		public CarryableFactoryLogic _factoryLogic;
		public HomunculusAndBiomassSocket _homunculusDispenser;

		public override void Run()
		{
			ShipModuleCollection shipModuleCollection = MissionController.Instance._missionPlayer._shipModules;

			// Prepare module pointers locally for easier access if not null
			if (shipModuleCollection != null)
			{
				_factoryModule = shipModuleCollection.fabricatorModule;

				// Check factory present
				if (_factoryModule != null)
				{
					_factoryLogic = shipModuleCollection.fabricatorModule.FactoryLogic;
				}
			}
			
			// Get homunculus dispenser
			_homunculusDispenser = MissionController.Instance._hull.homunculusAndBiomassSocket;
			
			// Register onchange events for each resource
			_factoryLogic.titaniumInventory.slots.First().ItemCount.Changed += OnResourceChanged;
			_factoryLogic.biomassInventory.slots.First().ItemCount.Changed += OnResourceChanged;
			_factoryLogic.circuitInventory.slots.First().ItemCount.Changed += OnResourceChanged;
			_factoryLogic.polymerInventory.slots.First().ItemCount.Changed += OnResourceChanged;
			
			_homunculusDispenser.carryableInventory.slots.First().ItemCount.Changed += OnResourceChanged;	
		}

		public void OnResourceChanged(int count)
		{
			bool shouldComplete = true;

			// Reads the abundance of resourceType, not the changed count; any of the five watched
			// slots triggers a check.
			float abundance = _factoryModule.FactoryLogic.GetResourceOfType(resourceType).abundance;

			// If we have any thresholds to satisfy, check them
			if (useThresholds != Thresholds.None)
			{
				// Check 1: Ensure the last check was actually a different value
				if (Mathf.Approximately(_previousResourceCount, abundance))
				{
					return;
				}
				
				// Check 2: Ensure upper threshold has been met if given
				if ((useThresholds & Thresholds.Above) == Thresholds.Above)
				{
					// Check 3: Greater than upper threshold
					if (abundance <= upperThreshold)
					{
						shouldComplete = false;
						return;
					}
				}
				
				// Check 3: Ensure lower threshold has been met if given
				if ((useThresholds & Thresholds.Below) == Thresholds.Below)
				{
					// Check 4: Lower than lower threshold
					if (abundance >= lowerThreshold)
					{
						shouldComplete = false;
						return;
					}
				}
				
			}
			
			// Check 5: Ensure that ship module servicing it is actually the one with a fabricator onboard
			if (count != _factoryLogic.titaniumInventory.slots.First().ItemCount.Value
			    && count != _factoryLogic.biomassInventory.slots.First().ItemCount.Value
			    && count != _factoryLogic.circuitInventory.slots.First().ItemCount.Value
			    && count != _factoryLogic.polymerInventory.slots.First().ItemCount.Value
			    && count != _homunculusDispenser.carryableInventory.slots.First().ItemCount.Value
			    )
			{
				shouldComplete = false;
				return;
			}

			// Check for changes direction
			if (changeDirection == ChangeDirection.Up)
			{
				if (abundance < _previousResourceCount)
				{
					// Dropped below desired direction
					shouldComplete = false;
					return;
				}
			}
			
			if (changeDirection == ChangeDirection.Down)
			{
				if (abundance > _previousResourceCount)
				{
					// Exceeded desired direction
					shouldComplete = false;
					_previousResourceCount = abundance;
					return;
				}
			}

			// After completing, handlers are unsubscribed, so IsComplete is never reset by later
			// changes.
			if (shouldComplete)
			{
				IsComplete = true;

				// Remove
				_factoryLogic.titaniumInventory.slots.First().ItemCount.Changed -= OnResourceChanged;
				_factoryLogic.biomassInventory.slots.First().ItemCount.Changed -= OnResourceChanged;
				_factoryLogic.circuitInventory.slots.First().ItemCount.Changed -= OnResourceChanged;
				_factoryLogic.polymerInventory.slots.First().ItemCount.Changed -= OnResourceChanged;
				_homunculusDispenser.carryableInventory.slots.First().ItemCount.Changed -= OnResourceChanged;
			}

			_previousResourceCount = abundance;
		}
		
		public override IEnumerable<Transform> GetMarkerTargets()
		{
			// Markers are spawned at the fabricator location
			ShipModuleCollection shipModuleCollection = MissionController.Instance._missionPlayer._shipModules;

			// Prepare module pointers locally for easier access if not null
			if (shipModuleCollection != null)
			{
				// Check factory present
				if (shipModuleCollection.fabricatorModule != null)
				{
					CellModule shipModule = shipModuleCollection.fabricatorModule;

					yield return shipModule.transform;
				}
			}
		}

		/// <summary>
		/// Values skip bit 0: Below is 2 and Above is 4; both can be set together.
		/// </summary>
		[Flags]
		public enum Thresholds
		{
			None = 0,
			Below = 1 << 1,
			Above = 1 << 2,
		}
		
		public enum ChangeDirection
		{
			Up,
			Down,
		}
	}
}
