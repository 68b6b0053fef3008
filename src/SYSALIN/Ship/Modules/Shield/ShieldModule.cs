using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Shield;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules.Shield
{
	/// <summary>
	/// Shield supplier with networked direction switches; the master client checks each request and
	/// broadcasts the result to everyone.
	/// </summary>
	public partial class ShieldModule : CellModule, IModifierSource
	{
		public ChangeResponsiveBool IsCounterClockwise = new ChangeResponsiveBool();
		public ChangeResponsiveBool IsForward = new ChangeResponsiveBool();
		public ChangeResponsiveBool IsClockwise = new ChangeResponsiveBool();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterStateOn()
		{
			base.EnterStateOn();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void EnterStateOff()
		{
			base.EnterStateOff();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		// Unity event functions
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Awake()
		{
			base.Awake();

			if(null != shieldConfig)
			{
				if(!shieldConfig.IsPlugin && shieldConfig.ShieldControllerType==ShieldComponent.ControllerType.DynamicShield)
				{
					// Only a dynamic shield that is not a plugin is set up here, and its on state
					// is copied from module power.
					shieldConfig.Initialize();
					
					shieldConfig.IsShieldOn = IsOn;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			this.OnPowerStateChanged+= OnChangePower;
			
			IsClockwise.AddValidator(ApplyClockwise);
			IsForward.AddValidator(ApplyForward);
			IsCounterClockwise.AddValidator(ApplyCounterClockwise);
		}

		#region Direction
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ActivateShieldToClockwise(bool b)
		{
			// Requests are sent only when the value differs; the desired value is kept locally
			// until the master client answers.
			if(IsClockwise.Value != b)
			{
				IsClockwise.DesiredValue= b;
				
				// The request goes to the master client, which then calls ApplyClockwise on all
				// clients.
				photonView?.RPC(nameof(RequestApplyClockwise), RpcTarget.MasterClient, IsClockwise.DesiredValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ApplyClockwise(bool oldVal, bool newVal)
		{
			// Switching on selects a direction; switching off clears it, which may shut a
			// directional shield off.
			if (newVal)
			{
				if(false == shieldConfig.ClockwiseSelected)
				{
					shieldConfig.ClockwiseSelected = newVal;
					
					CheckAllSwitchesOff();
					
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				shieldConfig.ClockwiseSelected = false;
				CheckAllSwitchesOff();
				return true;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void RequestApplyClockwise(bool newVal)
		{
			// The value sent is the master's current one, so every client applies the same change.
			photonView.RPC(nameof(ApplyClockwiseRpc), RpcTarget.All, IsClockwise.Value, newVal);
		}

		/// <summary>
		/// Every client sets the switch as the master ruled; ApplyClockwise validates the change.
		/// </summary>
		[PunRPC]
		public void ApplyClockwiseRpc(bool oldVal, bool newVal)
		{
			IsClockwise.Value = newVal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ActivateShieldToCounterClockwise(bool b)
		{
			if(IsCounterClockwise.Value != b)
			{
				IsCounterClockwise.DesiredValue= b;
				
				photonView?.RPC(nameof(RequestApplyCounterClockwise), RpcTarget.MasterClient, IsCounterClockwise.DesiredValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ApplyCounterClockwise(bool oldVal, bool newVal)
		{
			if (newVal)
			{
				if(false == shieldConfig.CounterClockwiseSelected)
				{
					shieldConfig.CounterClockwiseSelected = newVal;
					
					CheckAllSwitchesOff();
					
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				shieldConfig.CounterClockwiseSelected = false;
				CheckAllSwitchesOff();
				return true;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void RequestApplyCounterClockwise(bool newVal)
		{
			photonView.RPC(nameof(ApplyCounterClockwiseRpc), RpcTarget.All, IsCounterClockwise.Value, newVal);
		}

		/// <summary>
		/// Every client sets the switch as the master ruled; ApplyCounterClockwise validates the change.
		/// </summary>
		[PunRPC]
		public void ApplyCounterClockwiseRpc(bool oldVal, bool newVal)
		{
			IsCounterClockwise.Value = newVal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ActivateShieldToForward(bool b)
		{
			if(IsForward.Value != b)
			{
				IsForward.DesiredValue= b;
				
				photonView?.RPC(nameof(RequestApplyForward), RpcTarget.MasterClient, IsForward.DesiredValue);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool ApplyForward(bool oldVal, bool newVal)
		{
			if(true == newVal)
			{
				if(false == shieldConfig.ForwardSelected)
				{
					shieldConfig.ForwardSelected = true;
					
					CheckAllSwitchesOff();
					
					return true;
				}

				// Unlike the other two switches, forward returns true even when it is already
				// selected.
				return true;
			}
			else
			{
				shieldConfig.ForwardSelected = false;
				CheckAllSwitchesOff();
				return true;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[PunRPC]
		public void RequestApplyForward(bool newVal)
		{
			photonView.RPC(nameof(ApplyForwardRpc), RpcTarget.All, IsForward.Value, newVal);
		}

		/// <summary>
		/// Every client sets the switch as the master ruled; ApplyForward validates the change.
		/// </summary>
		[PunRPC]
		public void ApplyForwardRpc(bool oldVal, bool newVal)
		{
			IsForward.Value = newVal;
		}
		#endregion
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ToggleShield(bool b)
		{
			IsOn = b;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dictionary<ShieldDirection, float> GetDirectionMultipliers()
		{
			// Throws when no direction has been added; only the first direction is returned, with
			// a weight of 1.
			return new Dictionary<ShieldDirection, float>
			{
					{CustomDirections[0], 1}
			};
		}

		// this cannot be done forever, in cases of many modules a new identifier is needed
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShieldDirection GetModuleShieldDirection()
		{
			// Checked in priority order: all directions, then clockwise, counter-clockwise and
			// forward, and clockwise when none is selected.
			if(directionType == ShieldSupplierDirectionType.AllDirections)
			{
				return ShieldDirection.All;
			}

			if(true == shieldConfig.ClockwiseSelected)
			{
				return ShieldDirection.Clockwise;
			}
			
			if(true == shieldConfig.CounterClockwiseSelected)
			{
				return ShieldDirection.CounterClockwise;
			}
			
			if(true == shieldConfig.ForwardSelected)
			{
				return ShieldDirection.Front;
			}

			return ShieldDirection.Clockwise;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			if(stream.IsWriting == true)
			{
				// We own this player: send the others our data
				stream.SendNext(IsCounterClockwise.Value);
				// Order is counter-clockwise, forward, clockwise; the read side must match it.
				stream.SendNext(IsForward.Value);
				stream.SendNext(IsClockwise.Value);
			}
			else
			{
				// Workaround to make the local change callable on non-master clients if switching WITHIN our own module,
				// because everyone will determine if the change is valid.
				if(_isSwitchingWithinModule)
				{
					IsCounterClockwise.Value = (bool) stream.ReceiveNext();
					IsForward.Value = (bool) stream.ReceiveNext();
					IsClockwise.Value = (bool) stream.ReceiveNext();
				}
				else
				{
					// All three values are read up front so the stream stays aligned even when
					// some are ignored.
					bool receivedCounterClockwise= (bool) stream.ReceiveNext();
					bool receivedForward= (bool) stream.ReceiveNext();
					bool receivedClockwise= (bool) stream.ReceiveNext();
					
					// Only use the server's value if it's different from ours and we won't change it.
					// The latter means the component will always attempt to send/request local changes.
					if(IsCounterClockwise.WillChangeTo(receivedCounterClockwise) == false && IsCounterClockwise.Value!=receivedCounterClockwise)
					{
						IsCounterClockwise.Value = receivedCounterClockwise;
					}
					
					if(IsForward.WillChangeTo(receivedForward) == false && IsForward.Value!=receivedForward)
					{
						IsForward.Value = receivedForward;
					}
					
					if(IsClockwise.WillChangeTo(receivedClockwise) == false && IsClockwise.Value!=receivedClockwise)
					{
						IsClockwise.Value = receivedClockwise;
					}
				}
			}
		}
		
		#region Switch Methods
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckAllSwitchesOff()
		{
			//if directional shield, the shield should shut off when all modes are off
			if(shieldConfig.ShieldControllerType==ShieldComponent.ControllerType.DirectionalShield)
			{
				//check if there are any other switches on
				if(shieldConfig.ClockwiseSelected==false && shieldConfig.CounterClockwiseSelected==false &&
						shieldConfig.ForwardSelected==false)
				{
					// Only a directional shield is turned off here, and nothing ever turns it back
					// on in this method.
					shieldConfig.IsShieldOn=false;
				}
			}
				//else, shield module should run off of ON/OFF toggle with no affect on directional mode
			else
			{

			}
		}

		#endregion

		[SerializeField]
		public ShieldComponent shieldConfig;

		[SerializeField]
		public ShieldModule.ShieldSupplierDirectionType directionType = ShieldModule.ShieldSupplierDirectionType.SupplierDirection;

		public readonly List<ShieldDirection> _directions= new List<ShieldDirection>();
		
		public UnityEvent OnShieldHasDirectionAdded;

		public UnityEvent OnShieldHasDirectionNone;

		public System.Action OnShieldDirectionChanged;

		public List<ShieldDirection> CustomDirections => _directions;

		// Current state of the shield.
		public ShieldDirection FacingDirection => GetModuleShieldDirection();

		[System.Serializable]
		public enum ShieldSupplierDirectionType
		{
			AllDirections,
			SupplierDirection
		}
	}
}
